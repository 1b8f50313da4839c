// Stand-in for Unity's Camera (UnityEngine): projection between screen and world (orthographic or perspective), culling mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f, fieldOfView = 60f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (Camera l_C in allCameras) if (l_C.CompareTag("MainCamera")) return l_C;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> l_All = new List<Camera>();
				foreach (Object l_O in FindObjectsOfType(typeof(Camera))) if (((Camera)l_O).enabled) l_All.Add((Camera)l_O);
				return l_All.ToArray();
			}
		}

		// world units per pixel at a distance from the camera
		float UnitsPerPixel(float i_Distance)
		{
			float l_HalfHeight = orthographic ? orthographicSize : i_Distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return l_HalfHeight / (Screen.height * 0.5f);
		}
		public Vector3 ScreenToWorldPoint(Vector3 i_Screen)
		{
			float l_U = UnitsPerPixel(i_Screen.z);
			Vector3 l_Local = new Vector3((i_Screen.x - Screen.width * 0.5f) * l_U, (i_Screen.y - Screen.height * 0.5f) * l_U, i_Screen.z);
			return transform.position + transform.rotation * l_Local;
		}
		public Vector3 WorldToScreenPoint(Vector3 i_World)
		{
			Vector3 l_Local = Quaternion.Inverse(transform.rotation) * (i_World - transform.position);
			float l_U = UnitsPerPixel(l_Local.z);
			return new Vector3(l_Local.x / l_U + Screen.width * 0.5f, l_Local.y / l_U + Screen.height * 0.5f, l_Local.z);
		}
	}
}
