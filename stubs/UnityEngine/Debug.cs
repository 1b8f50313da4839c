// Stand-in for Unity's Debug (UnityEngine): the console is stderr.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object i_Message) { Console.Error.WriteLine(i_Message); }
		public static void LogWarning(object i_Message) { Console.Error.WriteLine("Warning: " + i_Message); }
		public static void LogError(object i_Message) { Console.Error.WriteLine("Error: " + i_Message); }
		public static void LogException(Exception i_Exception) { Console.Error.WriteLine("Exception: " + i_Exception); }
	}
}
