// Stand-in for Unity's ContextMenu attribute (UnityEngine): an editor menu entry for a method.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string i_ItemName) { }
	}
}
