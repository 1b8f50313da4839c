// Stand-in for EZGUI's IUIListObject (UI library): an item held by a UIScrollList.
using UnityEngine;

public interface IUIListObject
{
	GameObject gameObject { get; }
	int Index { get; set; }
}
