// Stand-in for Unity's Bounds (UnityEngine): axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 i_Center, Vector3 i_Size) { center = i_Center; size = i_Size; }
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 i_P)
		{
			Vector3 l_Min = min, l_Max = max;
			return i_P.x >= l_Min.x && i_P.x <= l_Max.x && i_P.y >= l_Min.y && i_P.y <= l_Max.y && i_P.z >= l_Min.z && i_P.z <= l_Max.z;
		}
		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}
}
