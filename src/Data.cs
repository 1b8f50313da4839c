using System;
using UnityEngine;

public static class Data
{
	// Loads Resources "<folder>/<name>" and hands it to the callback with the token (or the name)
	public static void Load(string i_Folder, string i_Name, Type i_Type, Callback<string, UnityEngine.Object> i_Callback, string i_Token = null)
	{
		UnityEngine.Object l_Asset = Resources.Load(i_Folder + "/" + i_Name, i_Type);
		if (l_Asset == null)
		{
			Debug.LogWarning("[Data] Resource not found: " + i_Folder + "/" + i_Name);
		}
		if (i_Callback != null)
		{
			i_Callback(i_Token ?? i_Name, l_Asset);
		}
	}
}
