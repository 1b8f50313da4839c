// Stand-in for Prime31's PlayGameServices plug-in (Google Play Games): scores and achievements submitted are kept in memory and logged.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	// Stand-in only: every score submitted, in order (leaderboard id, score).
	public static readonly List<KeyValuePair<string, long>> SubmittedScores = new List<KeyValuePair<string, long>>();
	// Stand-in only: achievements unlocked, and the steps added to each incremental one.
	public static readonly List<string> UnlockedAchievements = new List<string>();
	public static readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();

	public static void submitScore(string i_LeaderboardId, long i_Score)
	{
		SubmittedScores.Add(new KeyValuePair<string, long>(i_LeaderboardId, i_Score));
		Debug.Log("[PlayGameServices] score " + i_Score + " submitted to " + i_LeaderboardId);
	}

	public static void unlockAchievement(string i_AchievementId, bool i_ShowsCompletionNotification = true)
	{
		if (!UnlockedAchievements.Contains(i_AchievementId))
		{
			UnlockedAchievements.Add(i_AchievementId);
		}
		Debug.Log("[PlayGameServices] achievement unlocked: " + i_AchievementId);
	}

	public static void incrementAchievement(string i_AchievementId, int i_NumSteps)
	{
		int l_Steps;
		AchievementSteps.TryGetValue(i_AchievementId, out l_Steps);
		AchievementSteps[i_AchievementId] = l_Steps + i_NumSteps;
		Debug.Log("[PlayGameServices] achievement " + i_AchievementId + " +" + i_NumSteps + " steps");
	}
}
