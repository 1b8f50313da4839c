// Stand-in for Unity's Material (UnityEngine): named colours (color = "_Color") and texture scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material i_Source)
		{
			m_Name = i_Source.m_Name;
			m_Colors = new Dictionary<string, Color>(i_Source.m_Colors);
			mainTextureScale = i_Source.mainTextureScale;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public void SetColor(string i_Property, Color i_Color) { m_Colors[i_Property] = i_Color; }
		public Color GetColor(string i_Property) { Color l_C; return m_Colors.TryGetValue(i_Property, out l_C) ? l_C : Color.white; }
		internal override Object CloneAsset() { return new Material(this); }
	}
}
