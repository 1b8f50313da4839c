// Stand-in for Prime31's EtceteraAndroid plug-in (native Android dialogs): the rate-this-app prompt is logged and counted.
using UnityEngine;

public static class EtceteraAndroid
{
	// Stand-in only: the button titles set and how many review prompts were asked.
	public static string[] ReviewButtonTitles { get; private set; }
	public static int ReviewPromptCount { get; private set; }

	public static void askForReviewSetButtonTitles(string i_RemindLater, string i_DontAsk, string i_Rate)
	{
		ReviewButtonTitles = new string[] { i_RemindLater, i_DontAsk, i_Rate };
	}

	public static void askForReview(int i_LaunchesUntilPrompt, int i_HoursUntilFirstPrompt, int i_HoursBetweenPrompts, string i_Title, string i_Message, bool i_IsAmazonAppStore)
	{
		ReviewPromptCount++;
		Debug.Log("[EtceteraAndroid] review prompt: " + i_Title + " - " + i_Message);
	}
}
