using System;

[Serializable]
public class PoolInfos
{
	public string m_Category;
	public string m_Name;
	public int m_BaseQty;

	public PoolInfos(string i_Category, string i_Name, int i_BaseQty)
	{
		m_Category = i_Category;
		m_Name = i_Name;
		m_BaseQty = i_BaseQty;
	}
}
