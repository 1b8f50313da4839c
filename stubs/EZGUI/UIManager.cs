// Stand-in for EZGUI's UIManager (UI library): reads the pointer (touch 0, else mouse button 0), hit-tests colliders through the ui cameras and hands the events to buttons, scroll lists or the non-UI-hit delegate.
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public delegate void PointerInfoDelegate(POINTER_INFO i_Ptr);

	private static UIManager s_Instance;
	public EZCameraSettings[] uiCameras = new EZCameraSettings[0];
	// Cameras put aside while a popup owns the input (PopupManager).
	public List<EZCameraSettings> m_ListCameraSettings = new List<EZCameraSettings>();
	// Screen distance (pixels) past which a press becomes a drag and no longer a tap.
	public float dragThreshold = 8f;
	private PointerInfoDelegate m_NonUIHit;
	private int m_InputLockCount;
	private bool m_Pressed;
	private POINTER_INFO m_Ptr;
	private MonoBehaviour m_Target;
	private Collider m_PressCollider;
	private bool m_Dragging;

	public static UIManager instance
	{
		get { return s_Instance; }
	}

	protected virtual void Awake()
	{
		s_Instance = this;
	}

	protected virtual void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	public void AddCamera(Camera i_Camera, int i_Mask, float i_RayDepth)
	{
		AddCamera(i_Camera, i_Mask, i_RayDepth, uiCameras.Length);
	}

	public void AddCamera(Camera i_Camera, int i_Mask, float i_RayDepth, int i_Index)
	{
		List<EZCameraSettings> l_List = new List<EZCameraSettings>(uiCameras);
		EZCameraSettings l_Settings = new EZCameraSettings();
		l_Settings.camera = i_Camera;
		l_Settings.mask = i_Mask;
		l_Settings.rayDepth = i_RayDepth;
		l_List.Insert(Mathf.Clamp(i_Index, 0, l_List.Count), l_Settings);
		uiCameras = l_List.ToArray();
	}

	public void RemoveCamera(int i_Index)
	{
		if (i_Index < 0 || i_Index >= uiCameras.Length)
		{
			return;
		}
		List<EZCameraSettings> l_List = new List<EZCameraSettings>(uiCameras);
		l_List.RemoveAt(i_Index);
		uiCameras = l_List.ToArray();
	}

	public void RemoveCamera(ref Camera i_Camera)
	{
		for (int l_i = uiCameras.Length - 1; l_i >= 0; l_i--)
		{
			if (uiCameras[l_i].camera == i_Camera)
			{
				RemoveCamera(l_i);
			}
		}
	}

	public void SetNonUIHitDelegate(PointerInfoDelegate i_Del)
	{
		m_NonUIHit = i_Del;
	}

	public void RemoveNonUIHitDelegate(PointerInfoDelegate i_Del)
	{
		m_NonUIHit -= i_Del;
	}

	public void LockInput()
	{
		m_InputLockCount++;
	}

	public void UnlockInput()
	{
		if (m_InputLockCount > 0)
		{
			m_InputLockCount--;
		}
	}

	public bool IsInputLocked()
	{
		return m_InputLockCount > 0;
	}

	protected virtual void Update()
	{
		if (IsInputLocked())
		{
			m_Pressed = false;
			return;
		}
		bool l_Down, l_Up, l_Held;
		Vector3 l_Pos;
		if (Input.touchCount > 0)
		{
			Touch l_Touch = Input.GetTouch(0);
			l_Pos = new Vector3(l_Touch.position.x, l_Touch.position.y, 0f);
			l_Down = l_Touch.phase == TouchPhase.Began;
			l_Up = l_Touch.phase == TouchPhase.Ended || l_Touch.phase == TouchPhase.Canceled;
			l_Held = !l_Up;
		}
		else
		{
			l_Pos = Input.mousePosition;
			l_Pos.z = 0f;
			l_Down = Input.GetMouseButtonDown(0);
			l_Up = Input.GetMouseButtonUp(0);
			l_Held = Input.GetMouseButton(0);
		}
		if (l_Down && !m_Pressed)
		{
			Press(l_Pos);
		}
		if (!m_Pressed)
		{
			return;
		}
		if (l_Pos != m_Ptr.devicePos)
		{
			m_Ptr.inputDelta = l_Pos - m_Ptr.devicePos;
			m_Ptr.devicePos = l_Pos;
			m_Dragging |= (l_Pos - m_Ptr.origPos).magnitude > dragThreshold;
			if (m_Dragging)
			{
				m_Ptr.evt = POINTER_INFO.INPUT_EVENT.DRAG;
				Dispatch();
			}
		}
		if (l_Up || !l_Held)
		{
			m_Pressed = false;
			Camera l_Camera;
			Collider l_Over = HitTest(l_Pos, out l_Camera);
			if (l_Camera != null)
			{
				m_Ptr.camera = l_Camera;
			}
			m_Ptr.hitInfo = Hit(l_Over);
			if (l_Over != m_PressCollider)
			{
				m_Ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
				Dispatch();
				return;
			}
			// A UI object gets RELEASE (and a button TAP); elsewhere a drag ends with RELEASE, a press without drag with TAP.
			bool l_OnUI = (object)m_Target != null;
			m_Ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
			if (l_OnUI || m_Dragging)
			{
				Dispatch();
			}
			if (l_OnUI ? m_Target is UIButton : !m_Dragging)
			{
				m_Ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
				Dispatch();
			}
		}
	}

	private void Press(Vector3 i_Pos)
	{
		m_Pressed = true;
		m_Dragging = false;
		m_Ptr = new POINTER_INFO();
		m_Ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		m_Ptr.devicePos = i_Pos;
		m_Ptr.origPos = i_Pos;
		m_PressCollider = HitTest(i_Pos, out m_Ptr.camera);
		m_Ptr.hitInfo = Hit(m_PressCollider);
		m_Target = null;
		if (m_PressCollider != null)
		{
			m_Target = m_PressCollider.GetComponent<UIButton>();
			for (Transform l_T = m_PressCollider.transform; m_Target == null && l_T != null; l_T = l_T.parent)
			{
				m_Target = l_T.GetComponent<UIScrollList>();
			}
		}
		if (m_Ptr.camera == null && uiCameras.Length > 0)
		{
			m_Ptr.camera = uiCameras[0].camera;
		}
		if (m_PressCollider != null)
		{
			Dispatch();
		}
	}

	// The event goes to the pressed button or list, else to the non-UI-hit delegate.
	private void Dispatch()
	{
		if ((object)m_Target != null)
		{
			if (m_Target == null)
			{
				return;
			}
			if (m_Target is UIButton)
			{
				((UIButton)m_Target).OnInput(m_Ptr);
			}
			else
			{
				((UIScrollList)m_Target).OnInput(m_Ptr);
			}
		}
		else if (m_NonUIHit != null)
		{
			m_NonUIHit(m_Ptr);
		}
	}

	// The nearest collider under the screen point, through the first ui camera that has one on its layers.
	private Collider HitTest(Vector3 i_Pos, out Camera o_Camera)
	{
		Object[] l_Colliders = Object.FindObjectsOfType(typeof(Collider));
		foreach (EZCameraSettings l_Settings in uiCameras)
		{
			o_Camera = l_Settings.camera;
			if (o_Camera == null)
			{
				continue;
			}
			Vector3 l_World = o_Camera.ScreenToWorldPoint(i_Pos);
			Collider l_Best = null;
			foreach (Object l_Object in l_Colliders)
			{
				Collider l_Collider = (Collider)l_Object;
				if (!l_Collider.enabled || !l_Collider.gameObject.activeInHierarchy || (l_Settings.mask & (1 << l_Collider.gameObject.layer)) == 0)
				{
					continue;
				}
				Bounds l_Bounds = l_Collider.bounds;
				if (l_World.x < l_Bounds.min.x || l_World.x > l_Bounds.max.x || l_World.y < l_Bounds.min.y || l_World.y > l_Bounds.max.y)
				{
					continue;
				}
				if (l_Best == null || l_Bounds.min.z < l_Best.bounds.min.z)
				{
					l_Best = l_Collider;
				}
			}
			if (l_Best != null)
			{
				return l_Best;
			}
		}
		o_Camera = null;
		return null;
	}

	private RaycastHit Hit(Collider i_Collider)
	{
		RaycastHit l_Hit = new RaycastHit();
		l_Hit.collider = i_Collider;
		return l_Hit;
	}
}
