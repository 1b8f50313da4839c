// Stand-in for Unity's MeshFilter (UnityEngine): the mesh of a renderer.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
