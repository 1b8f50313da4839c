// Stand-in for EZGUI's EZCameraSettings (UI library): a camera the UIManager casts input through, its layer mask and ray depth.
using UnityEngine;

public class EZCameraSettings
{
	public Camera camera;
	public int mask = -1;
	public float rayDepth = Mathf.Infinity;
}
