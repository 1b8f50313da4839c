// Stand-in for Unity's Renderer (UnityEngine): visibility switch and material (material gives an own copy, as in Unity).
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool m_OwnMaterial;

		public Material material
		{
			get
			{
				if (!m_OwnMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); m_OwnMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; m_OwnMaterial = true; }
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
