using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scroll list with one dot per item: the dot of the snapped item is lit ("ON"), the others are "OFF".
/// </summary>
public class UIScrollListWithDots : UIScrollList
{
	private List<PackedSprite> m_Dots = new List<PackedSprite>();

	#region methods
	public void AddDot(PackedSprite i_Dot)
	{
		if (m_Dots.Count == 0)
		{
			AddItemSnappedDelegate(OnItemSnapped);
		}
		m_Dots.Add(i_Dot);
		i_Dot.PlayAnim(m_Dots.Count - 1 == SnappedIndex ? "ON" : "OFF");
	}

	private void OnItemSnapped(IUIListObject i_Item)
	{
		for (int i = 0; i < m_Dots.Count; i++)
		{
			m_Dots[i].PlayAnim(i == i_Item.Index ? "ON" : "OFF");
		}
	}
	#endregion
}
