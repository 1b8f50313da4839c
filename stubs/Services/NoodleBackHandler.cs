// Stand-in for the publisher's NoodleBackHandler (Android back-button handler): keeps the stack of states the game is in.
using System.Collections.Generic;

public static class NoodleBackHandler
{
	public enum NoodleBackState
	{
		PLAYING,
		LEVEL_END,
		CHAR_UNLOCKED,
		CINEMATIC,
		ONEBUTTON,
		POPUP
	}

	// The states pushed, the last one on top.
	public static readonly List<NoodleBackState> States = new List<NoodleBackState>();

	public static void setState(NoodleBackState i_State)
	{
		States.Add(i_State);
	}

	// Removes the topmost occurrence of the state.
	public static void popState(NoodleBackState i_State)
	{
		int l_Index = States.LastIndexOf(i_State);
		if (l_Index >= 0)
		{
			States.RemoveAt(l_Index);
		}
	}
}
