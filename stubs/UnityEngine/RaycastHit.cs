// Stand-in for Unity's RaycastHit (UnityEngine): what a pointer ray hit (filled by the UI stand-in).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
