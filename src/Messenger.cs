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
			// A listener whose object was destroyed (its scene unloaded) is dropped, not called
			foreach (Callback l_Listener in l_Listeners.GetInvocationList())
			{
				if (l_Listener.Target is UnityEngine.Object && (UnityEngine.Object)l_Listener.Target == null)
				{
					RemoveListener(i_Message, l_Listener);
				}
				else
				{
					l_Listener();
				}
			}
		}
	}
}
