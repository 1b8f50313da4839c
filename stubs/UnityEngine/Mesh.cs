// Stand-in for Unity's Mesh (UnityEngine): vertex data; bounds follow the vertices.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = (Vector3[])value.Clone();
				if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
				Vector3 l_Min = m_Vertices[0], l_Max = m_Vertices[0];
				foreach (Vector3 l_V in m_Vertices)
				{
					l_Min = new Vector3(Mathf.Min(l_Min.x, l_V.x), Mathf.Min(l_Min.y, l_V.y), Mathf.Min(l_Min.z, l_V.z));
					l_Max = new Vector3(Mathf.Max(l_Max.x, l_V.x), Mathf.Max(l_Max.y, l_V.y), Mathf.Max(l_Max.z, l_V.z));
				}
				bounds = new Bounds((l_Min + l_Max) * 0.5f, l_Max - l_Min);
			}
		}
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Bounds bounds { get; set; }
	}
}
