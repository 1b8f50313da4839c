/// <summary>
/// What a quantity-based achievement notification carries: the item and the quantity reached or added.
/// </summary>
public struct QuantityBasedStruct
{
	public AchievementConfig.ITEM m_Item;
	public int m_Quantity;

	// i_Extra: every caller gives 0; nothing reads it
	public QuantityBasedStruct(AchievementConfig.ITEM i_Item, int i_Quantity, int i_Extra = 0)
	{
		m_Item = i_Item;
		m_Quantity = i_Quantity;
	}
}
