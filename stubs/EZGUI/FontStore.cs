// Stand-in for EZGUI's FontStore (UI library): loads each font definition once and keeps it by name.
using System.Collections.Generic;
using UnityEngine;

public static class FontStore
{
	public static readonly Dictionary<string, TextAsset> Fonts = new Dictionary<string, TextAsset>();

	public static TextAsset GetFont(TextAsset i_FontDef)
	{
		if (i_FontDef == null)
		{
			return null;
		}
		TextAsset l_Font;
		if (!Fonts.TryGetValue(i_FontDef.name, out l_Font))
		{
			l_Font = i_FontDef;
			Fonts[i_FontDef.name] = l_Font;
		}
		return l_Font;
	}
}
