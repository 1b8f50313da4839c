// Stand-in for Unity's SkinnedMeshRenderer (UnityEngine): a renderer with its own mesh.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}
}
