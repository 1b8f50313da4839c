// Stand-in for EZGUI's UIListItemContainer (UI library): makes any object an item of a UIScrollList.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	public int Index { get; set; }
}
