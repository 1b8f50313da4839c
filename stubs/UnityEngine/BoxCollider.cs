// Stand-in for Unity's BoxCollider (UnityEngine): a box (center, size) scaled by the object's lossy scale.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 l_Scale = transform.lossyScale, l_Size = Vector3.Scale(size, l_Scale);
				return new Bounds(transform.position + Vector3.Scale(center, l_Scale), new Vector3(Mathf.Abs(l_Size.x), Mathf.Abs(l_Size.y), Mathf.Abs(l_Size.z)));
			}
		}
	}
}
