// Stand-in for FlurryManager (Flurry analytics): events are logged and kept in memory.
using System.Collections.Generic;
using UnityEngine;

public class FlurryManager
{
	private static FlurryManager s_Instance;

	// Event name of the Sensei Punch power used.
	public string sButton_Sensei = "Button_Sensei";
	// Stand-in only: every event logged, in order.
	public readonly List<string> Events = new List<string>();

	public static FlurryManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new FlurryManager();
			}
			return s_Instance;
		}
	}

	public void LogEvent(string i_Event)
	{
		Events.Add(i_Event);
		Debug.Log("[Flurry] " + i_Event);
	}
}
