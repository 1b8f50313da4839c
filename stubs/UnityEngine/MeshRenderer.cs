// Stand-in for Unity's MeshRenderer (UnityEngine): renders the MeshFilter's mesh; bounds from it.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				MeshFilter l_F = GetComponent<MeshFilter>();
				if (l_F == null || l_F.sharedMesh == null) return base.bounds;
				Bounds l_B = l_F.sharedMesh.bounds;
				Vector3 l_S = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(l_B.center, l_S), Vector3.Scale(l_B.size, l_S));
			}
		}
	}
}
