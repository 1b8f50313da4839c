// Stand-in for Unity's Collider (UnityEngine): a hit area with world bounds (a point at the object without a shape).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
