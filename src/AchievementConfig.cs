/// <summary>
/// Kinds, groups and items of the achievements (AchievementManager).
/// </summary>
public static class AchievementConfig
{
	public enum TYPE
	{
		QUANTITY_BASED,
	}

	public enum GROUP
	{
		TEST,
	}

	public enum ITEM
	{
		POWER_USED,
		MATCHES_5_IN_A_ROW,
		MATCHES_8_IN_A_ROW,
		FIRST_WORLD,
		SECOND_WORLD,
		COMPLETE_GAME,
		SCORE,
		STARS_60,
		STARS_100,
		STARS_180,
		HACK_ROUTE_CLEARED_4,
		HACK_ROUTE_CLEARED_9,
		FIRE_BOMB_FIRE_PUNCHED,
		LESS_THAN_5_MOVES,
		LESS_THAN_1_SEC,
		FIREFLY,
	}
}
