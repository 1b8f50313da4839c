using System;
using System.Collections.Generic;

public static class Messenger
{
	private static Dictionary<string, Callback> s_Listeners = new Dictionary<string, Callback>();

	public static void AddListener(string i_Message, Callback i_Listener)
	{
		Callback l_Listeners;
		s_Listeners.TryGetValue(i_Message, out l_Listeners);
		s_Listeners[i_Message] = (Callback)Delegate.Combine(l_Listeners, i_Listener);
	}

	public static void RemoveListener(string i_Message, Callback i_Listener)
	{
		Callback l_Listeners;
		if (s_Listeners.TryGetValue(i_Message, out l_Listeners))
		{
			s_Listeners[i_Message] = (Callback)Delegate.Remove(l_Listeners, i_Listener);
		}
	}

	public static void Broadcast(string i_Message)
	{
		Callback l_Listeners;
		if (s_Listeners.TryGetValue(i_Message, out l_Listeners) && l_Listeners != null)
		{
			l_Listeners();
		}
	}
}
