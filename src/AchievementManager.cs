using UnityEngine;

/// <summary>
/// Reports achievements to the game services (PlayGameServices). A quantity of m_COMPLETE or more unlocks the item's
/// achievement; a smaller one adds its steps to the incremental achievement. It lives on the persistent ApplicationLauncher object.
/// </summary>
public class AchievementManager : BaseManager
{
	private const int m_COMPLETE = 1000;
	private const string m_IdPrefix = "YOUR_ACHIEVEMENT_ID_";

	private static AchievementManager m_Instance;
	public static AchievementManager Instance
	{
		get { return m_Instance; }
	}

	#region methods
	protected override void Awake()
	{
		m_Instance = this;
	}

	public void Notify(AchievementConfig.TYPE i_Type, AchievementConfig.GROUP i_Group, QuantityBasedStruct i_Data)
	{
		string l_Id = m_IdPrefix + i_Data.m_Item;
		if (i_Data.m_Quantity >= m_COMPLETE)
		{
			PlayGameServices.unlockAchievement(l_Id, true);
		}
		else
		{
			PlayGameServices.incrementAchievement(l_Id, i_Data.m_Quantity);
		}
	}

	public static void UnlockIslandOfDoomAchievement()
	{
		PlayGameServices.unlockAchievement(m_IdPrefix + "ISLAND_OF_DOOM", true);
	}

	public static void UnlockRockStarAchievement()
	{
		PlayGameServices.unlockAchievement(m_IdPrefix + "ROCK_STAR", true);
	}
	#endregion
}
