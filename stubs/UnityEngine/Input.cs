// Stand-in for Unity's Input (UnityEngine): keys, mouse and touches, fed by the host (Set*/PressKey are stand-in only).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Pulse = new HashSet<KeyCode>(), s_PulseDone = new HashSet<KeyCode>();
		static Touch[] s_Touches = new Touch[0];
		static bool s_Mouse, s_MousePrev, s_MouseDown, s_MouseUp;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int i_Button) { return i_Button == 0 && s_Mouse; }
		public static bool GetMouseButtonDown(int i_Button) { return i_Button == 0 && s_MouseDown; }
		public static bool GetMouseButtonUp(int i_Button) { return i_Button == 0 && s_MouseUp; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int i_Index) { return s_Touches[i_Index]; }
		public static bool GetKey(KeyCode i_Key) { return s_Held.Contains(i_Key); }
		public static bool GetKeyUp(KeyCode i_Key) { return s_Up.Contains(i_Key); }

		#region Host API (stand-in only)
		// the touches of the coming frames (the first one also moves the mouse position, as on a device)
		public static void SetTouches(params Touch[] i_Touches)
		{
			s_Touches = i_Touches ?? new Touch[0];
			if (s_Touches.Length > 0) mousePosition = s_Touches[0].position;
		}
		// held for the next frame only (down that frame, up the frame after)
		public static void PressKey(KeyCode i_Key) { s_Held.Add(i_Key); s_Pulse.Add(i_Key); }
		#endregion

		internal static void BeginFrame()
		{
			foreach (KeyCode l_K in s_PulseDone) s_Held.Remove(l_K);
			s_PulseDone = s_Pulse;
			s_Pulse = new HashSet<KeyCode>();
			s_Up = new HashSet<KeyCode>(s_Prev);
			s_Up.ExceptWith(s_Held);
			s_Prev = new HashSet<KeyCode>(s_Held);
			s_MouseDown = s_Mouse && !s_MousePrev;
			s_MouseUp = !s_Mouse && s_MousePrev;
			s_MousePrev = s_Mouse;
		}
		internal static void Reset()
		{
			s_Held.Clear(); s_Prev.Clear(); s_Up.Clear(); s_Pulse.Clear(); s_PulseDone.Clear();
			s_Touches = new Touch[0];
			s_Mouse = s_MousePrev = s_MouseDown = s_MouseUp = false;
			mousePosition = Vector3.zero;
		}
	}
}
