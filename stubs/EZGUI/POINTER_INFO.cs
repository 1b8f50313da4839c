// Stand-in for EZGUI's POINTER_INFO (UI library): one pointer event as the UIManager hands it on.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		RELEASE_OFF,
		DRAG
	}

	public INPUT_EVENT evt;
	public Camera camera;
	public RaycastHit hitInfo;
	public Vector3 devicePos;
	public Vector3 origPos;
	public Vector3 inputDelta;
}
