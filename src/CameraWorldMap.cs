/*
 * Drives an orthographic world-map camera from arrow keys and touch input: pinch zoom around the
 * pinch midpoint, one-finger drag panning and double-tap zoom in or out, with the camera centre
 * clamped so the view stays inside the map mesh. Moves are either applied at once through
 * ZoomOnPos with i_direct, or animated by the ZoomOn, ZoomOnMax and ZoomOutMax coroutines, which
 * lerp position and size. While one of these runs, m_CoroutineStart is set and Update ignores
 * input. A second camera, m_CameraMax, works out pan limits for a future zoom size without
 * changing the visible view. InitShowWorldMap chains a top, bottom and level sweep through
 * completion callbacks, and zoom state is reported through CallbackZoom and CallbackZoomChange.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraWorldMap : MonoBehaviour
{
	
	
	/// <summary>
	/// Visible camera; its orthographicSize is the zoom, where a smaller size is closer, and its
	/// transform is what panning moves.
	/// </summary>
	public Camera m_CameraZoom;

	
	/// <summary>
	/// Used as a scratch camera whose size is set to a target zoom to compute limits; its x
	/// position is also the horizontal target of the intro sweep.
	/// </summary>
	public Camera m_CameraMax;

	
	public StyleSheet[] m_StyleSheets;

	
	/// <summary>
	/// The mesh bounds size, centred on this object's position, defines the rectangle the view must
	/// stay inside.
	/// </summary>
	public GameObject m_InterfaceMap;

	
	private Transform m_CameraTransform;

	
	/// <summary>
	/// When true, Awake replaces m_MaxOutZoom with the size at which the map exactly fills the
	/// screen.
	/// </summary>
	public bool m_CalculateMaxSize = true;

	
	private float m_MaxInZoom = 7f;

	
	private float m_MaxOutZoom = 13.29f;

	
	/// <summary>
	/// Depth given to every camera target and screen point; on an orthographic camera the x and y
	/// of ScreenToWorldPoint do not depend on it.
	/// </summary>
	private float m_Z_Camera = -10f;

	
	/// <summary>
	/// Destination shared by ZoomOnPos, ValidTarget and the coroutines; each ZoomOnPos call
	/// overwrites it.
	/// </summary>
	private Vector3 m_TargetPos = Vector3.zero;

	
	/// <summary>
	/// Scratch vectors reused by several methods within a frame; they carry no meaning from one
	/// call to the next.
	/// </summary>
	private Vector3 m_Pos = Vector3.zero;

	
	private Vector3 m_Pos2 = Vector3.zero;

	
	private Vector3 m_PinchMiddle = Vector3.zero;

	
	/// <summary>
	/// Allowed range for the camera centre, rebuilt by SetupMaxs whenever the zoom changes.
	/// </summary>
	private float m_MaxYUp;

	
	private float m_MaxYDown;

	
	private float m_MaxXUp;

	
	private float m_MaxXDown;

	
	/// <summary>
	/// Zoom step per frame for arrow keys; pinch zoom multiplies it by the finger speed change.
	/// </summary>
	private float m_ZoomUpdate = 0.05f;

	
	private float m_MoveUpdate = 0.05f;

	
	/// <summary>
	/// World point under the finger on the previous drag frame; Vector3.zero means no drag is in
	/// progress.
	/// </summary>
	private Vector3 m_LastPosDrag = Vector3.zero;

	
	/// <summary>
	/// Vector2.zero here means no pinch was running on the previous frame.
	/// </summary>
	private Vector2 m_LastPosZoom1 = Vector2.zero;

	
	private Vector2 m_PosZoom1 = Vector2.zero;

	
	private Vector2 m_LastPosZoom2 = Vector2.zero;

	
	private Vector2 m_PosZoom2 = Vector2.zero;

	
	private Vector2 m_DeltaZoom1 = Vector2.zero;

	
	private Vector2 m_DeltaZoom2 = Vector2.zero;

	
	/// <summary>
	/// After a pinch ends, dragging stays off for m_WaitBeforeCanMove Update frames so the last
	/// finger lifted does not pan the map.
	/// </summary>
	private bool m_CanMove = true;

	
	private bool m_InMove;

	
	private int m_WaitBeforeCanMove;

	
	/// <summary>
	/// True while an animated move runs; Update then ignores input and clears drag state.
	/// </summary>
	private bool m_CoroutineStart;

	
	private Transform m_InterfaceMap_Transform;

	
	private Mesh m_InterfaceMap_Mesh;

	
	/// <summary>
	/// Set once two fingers touch; blocks drag and double-tap until every finger is lifted.
	/// </summary>
	private bool m_ZeroFingerCount;

	
	/// <summary>
	/// Completion callback of the latest ZoomOnPos call, replaced on each call.
	/// </summary>
	private Callback m_CallbackComplete;

	
	/// <summary>
	/// Static, so its subscribers are shared by every instance and stay registered until removed.
	/// </summary>
	private static event Callback<bool> m_CallbackZoom;

	
	private Callback<float> m_CallbackZoomChange;

	
	private Vector3 m_Level1Pos;

	
	private void OnDestroy()
	{
		this.m_CameraZoom = null;
	}

	
	/// <summary>
	/// The map transform and mesh are cached first because CalculateMaxSize and SetupMaxs read
	/// them, and the size is computed before SetupMaxs because the limits depend on it.
	/// </summary>
	private void Awake()
	{
		this.m_InterfaceMap_Transform = this.m_InterfaceMap.transform;
		this.m_InterfaceMap_Mesh = this.m_InterfaceMap.GetComponent<MeshFilter>().mesh;
		if (this.m_CalculateMaxSize)
		{
			this.CalculateMaxSize();
		}
		this.SetupMaxs();
		this.m_CameraTransform = this.m_CameraZoom.transform;
	}

	
	/// <summary>
	/// In portrait, the view height is chosen so the view width equals the mesh width: on a
	/// 1080x1920 screen with a mesh 20 wide, the height is 1920*20/1080 = 35.56 and the size is
	/// 17.78. In landscape, the view height equals the mesh height.
	/// </summary>
	private void CalculateMaxSize()
	{
		float _orthoSize = 10f;
		float _viewHeight = 0f;
		if (Screen.height > Screen.width)
		{
			_viewHeight = (float)Screen.height * this.m_InterfaceMap_Mesh.bounds.size.x / (float)Screen.width;
		}
		else
		{
			_viewHeight = this.m_InterfaceMap_Mesh.bounds.size.y;
		}
		_orthoSize = _viewHeight / 2f;
		this.m_MaxOutZoom = _orthoSize;
		this.m_CameraZoom.orthographicSize = _orthoSize;
	}

	
	private void Start()
	{
	}

	
	/// <summary>
	/// Raised with true only when a zoom is clamped at m_MaxInZoom or ends at it, and with false
	/// otherwise.
	/// </summary>
	public static event Callback<bool> CallbackZoom
	{
		add
		{
			CameraWorldMap.m_CallbackZoom += value;
		}
		remove
		{
			CameraWorldMap.m_CallbackZoom -= value;
		}
	}

	
	public event Callback<float> CallbackZoomChange
	{
		add
		{
			this.m_CallbackZoomChange = (Callback<float>)Delegate.Combine(this.m_CallbackZoomChange, value);
		}
		remove
		{
			this.m_CallbackZoomChange = (Callback<float>)Delegate.Remove(this.m_CallbackZoomChange, value);
		}
	}

	
	private void Update()
	{
		// Input is read only when no animation runs and no popup is open.
		if (!this.m_CoroutineStart && PopupManager.Instance.m_CurrentPopup == null)
		{
			if (Input.GetKey(KeyCode.DownArrow))
			{
				this.ZoomCamera(this.m_ZoomUpdate, Vector3.zero, true);
			}
			else if (Input.GetKey(KeyCode.UpArrow))
			{
				this.ZoomCamera(-this.m_ZoomUpdate, Vector3.zero, true);
			}
			if (Input.touchCount == 2)
			{
				this.m_ZeroFingerCount = true;
				// The first frame of a pinch only records finger positions, so no zoom happens
				// until a second frame gives a distance to compare.
				if (this.m_LastPosZoom1 != Vector2.zero)
				{
					this.m_PosZoom1 = Input.GetTouch(0).position;
					this.m_PosZoom2 = Input.GetTouch(1).position;
					float _lastDistance = Vector2.Distance(this.m_LastPosZoom1, this.m_LastPosZoom2);
					float _distance = Vector2.Distance(this.m_PosZoom1, this.m_PosZoom2);
					// The zoom speed is the larger change in per-frame finger movement between
					// this frame and the last one.
					float _deltaChange1 = Vector2.Distance(this.m_DeltaZoom1, Input.GetTouch(0).deltaPosition);
					float _deltaChange2 = Vector2.Distance(this.m_DeltaZoom2, Input.GetTouch(1).deltaPosition);
					float _zoomFactor = _deltaChange1;
					if (_deltaChange2 > _zoomFactor)
					{
						_zoomFactor = _deltaChange2;
					}
					this.m_Pos = Vector3.zero;
					this.m_Pos.x = this.m_PosZoom1.x;
					this.m_Pos.y = this.m_PosZoom1.y;
					this.m_Pos.z = this.m_Z_Camera;
					this.m_Pos = this.m_CameraZoom.ScreenToWorldPoint(this.m_Pos);
					this.m_Pos2 = Vector3.zero;
					this.m_Pos2.x = this.m_PosZoom2.x;
					this.m_Pos2.y = this.m_PosZoom2.y;
					this.m_Pos2.z = this.m_Z_Camera;
					this.m_Pos2 = this.m_CameraZoom.ScreenToWorldPoint(this.m_Pos2);
					// Moving half the distance from one finger point toward the other gives the
					// pinch midpoint in world space.
					this.m_PinchMiddle = this.GetMiddle(this.m_Pos, this.m_Pos2, Vector2.Distance(this.m_Pos, this.m_Pos2) / 2f);
					this.m_Pos = this.m_PinchMiddle;
					this.m_Pos.z = this.m_Z_Camera;
					// Changes in finger distance within 1 pixel are ignored; fingers moving closer
					// raise the size, which zooms out.
					if (_lastDistance - _distance > 1f || _lastDistance - _distance < -1f)
					{
						if (_lastDistance > _distance)
						{
							if (this.m_CameraZoom.orthographicSize < this.m_MaxOutZoom)
							{
								this.ZoomCamera(this.m_ZoomUpdate * _zoomFactor, this.m_Pos, true);
							}
						}
						else if (_lastDistance < _distance && this.m_CameraZoom.orthographicSize > this.m_MaxInZoom)
						{
							this.ZoomCamera(-(this.m_ZoomUpdate * _zoomFactor), this.m_Pos, true);
						}
					}
				}
				this.m_LastPosZoom1 = Input.GetTouch(0).position;
				this.m_LastPosZoom2 = Input.GetTouch(1).position;
				this.m_DeltaZoom1 = Input.GetTouch(0).deltaPosition;
				this.m_DeltaZoom2 = Input.GetTouch(1).deltaPosition;
			}
			else if (this.m_LastPosZoom1 != Vector2.zero)
			{
				this.m_LastPosZoom1 = Vector2.zero;
				this.m_CanMove = false;
				this.m_WaitBeforeCanMove = 10;
				this.ZoomOnPos(false, this.m_CameraTransform.position, true, false, false, true, null);
			}
			if (Input.touchCount == 1 && !this.m_ZeroFingerCount)
			{
				// The finger's last frame applies the final drag step and then clears the drag
				// anchor.
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if (this.m_LastPosDrag != Vector3.zero)
					{
						this.m_Pos = this.m_CameraZoom.ScreenToWorldPoint(Input.mousePosition);
						this.m_Pos.x -= this.m_LastPosDrag.x;
						this.m_Pos.y -= this.m_LastPosDrag.y;
						this.m_Pos2 = this.m_CameraTransform.position;
						this.m_Pos2.x -= this.m_Pos.x;
						this.m_Pos2.y -= this.m_Pos.y;
						this.ZoomOnPos(true, this.m_Pos2, true, false, false, true, null);
						this.m_LastPosDrag = Vector3.zero;
					}
				}
				else if (this.m_CanMove)
				{
					if (this.m_LastPosDrag != Vector3.zero)
					{
						// The world point under the finger minus the previous one gives the drag
						// step, and the camera moves the opposite way so the map follows the
						// finger: from (2,3) to (2.5,3), the camera x drops by 0.5.
						this.m_Pos = this.m_CameraZoom.ScreenToWorldPoint(Input.mousePosition);
						this.m_Pos.x -= this.m_LastPosDrag.x;
						this.m_Pos.y -= this.m_LastPosDrag.y;
						this.m_Pos2 = this.m_CameraTransform.position;
						this.m_Pos2.x -= this.m_Pos.x;
						this.m_Pos2.y -= this.m_Pos.y;
						this.ZoomOnPos(true, this.m_Pos2, true, false, false, true, null);
					}
					// The anchor is read after the move, so next frame's difference measures only
					// finger motion and not the camera's own shift.
					this.m_LastPosDrag = this.m_CameraZoom.ScreenToWorldPoint(Input.mousePosition);
				}
			}
			if (Input.touchCount > 0 && Input.GetTouch(0).tapCount == 2 && !this.m_ZeroFingerCount)
			{
				// Above the closest zoom, a double tap animates to the tap point at m_MaxInZoom;
				// ZoomOnMax clamps for that size itself, so no clamping is done here.
				if (this.m_CameraZoom.orthographicSize > this.m_MaxInZoom)
				{
					this.m_Pos.x = Input.GetTouch(0).position.x;
					this.m_Pos.y = Input.GetTouch(0).position.y;
					this.m_Pos.z = this.m_Z_Camera;
					this.m_Pos2 = this.m_CameraZoom.ScreenToWorldPoint(this.m_Pos);
					this.m_Pos2.z = this.m_Z_Camera;
					this.ZoomOnPos(false, this.m_Pos2, false, true, false, true, null);
				}
				else
				{
					this.m_Pos.x = Input.GetTouch(0).position.x;
					this.m_Pos.y = Input.GetTouch(0).position.y;
					this.m_Pos.z = this.m_Z_Camera;
					this.m_Pos2 = this.m_CameraZoom.ScreenToWorldPoint(this.m_Pos);
					this.m_Pos2.z = this.m_Z_Camera;
					// Already at the closest zoom, a double tap animates to the tap point at
					// m_MaxOutZoom instead.
					this.ZoomOnPos(false, this.m_Pos2, true, false, true, true, null);
				}
			}
			if (this.m_ZeroFingerCount && Input.touchCount == 0)
			{
				this.m_ZeroFingerCount = false;
				this.m_LastPosDrag = Vector3.zero;
			}
			if (!this.m_CanMove)
			{
				this.m_WaitBeforeCanMove--;
				if (this.m_WaitBeforeCanMove <= 0)
				{
					this.m_CanMove = true;
				}
			}
		}
		else
		{
			// Drops the drag anchor so a drag cannot resume with a jump after an animation or
			// popup.
			this.m_LastPosDrag = Vector3.zero;
		}
	}

	
	/// <summary>
	/// m_CoroutineStart is set first so input stays blocked for the whole sweep. The direct jump
	/// passes stopCoroutines false, which keeps the flag set, and it runs OnZoomTopReached
	/// synchronously.
	/// </summary>
	public void InitShowWorldMap(Vector3 i_Level1Pos)
	{
		this.m_CoroutineStart = true;
		this.m_Level1Pos = i_Level1Pos;
		this.m_TargetPos.x = this.m_CameraMax.transform.position.x;
		this.m_TargetPos.y = this.m_MaxYUp;
		this.ZoomOnPos(true, this.m_TargetPos, false, false, true, false, new Callback(this.OnZoomTopReached));
	}

	
	/// <summary>
	/// Clamps the live camera position in place with the current limits, with no animation or
	/// callbacks.
	/// </summary>
	public void PosInMaxs()
	{
		this.m_Pos.x = this.m_CameraTransform.position.x;
		this.m_Pos.y = this.m_CameraTransform.position.y;
		this.m_Pos.z = this.m_Z_Camera;
		if (this.m_Pos.x > this.m_MaxXUp)
		{
			this.m_Pos.x = this.m_MaxXUp;
		}
		else if (this.m_Pos.x < this.m_MaxXDown)
		{
			this.m_Pos.x = this.m_MaxXDown;
		}
		if (this.m_Pos.y > this.m_MaxYUp)
		{
			this.m_Pos.y = this.m_MaxYUp;
		}
		else if (this.m_Pos.y < this.m_MaxYDown)
		{
			this.m_Pos.y = this.m_MaxYDown;
		}
		this.m_CameraTransform.position = this.m_Pos;
	}

	
	/// <summary>
	/// Used by the coroutines after SetupMaxs has rebuilt the limits for the size they are heading
	/// to.
	/// </summary>
	public void ValidTarget()
	{
		if (this.m_TargetPos.x > this.m_MaxXUp)
		{
			this.m_TargetPos.x = this.m_MaxXUp;
		}
		else if (this.m_TargetPos.x < this.m_MaxXDown)
		{
			this.m_TargetPos.x = this.m_MaxXDown;
		}
		if (this.m_TargetPos.y > this.m_MaxYUp)
		{
			this.m_TargetPos.y = this.m_MaxYUp;
		}
		else if (this.m_TargetPos.y < this.m_MaxYDown)
		{
			this.m_TargetPos.y = this.m_MaxYDown;
		}
	}

	
	/// <summary>
	/// The target is stored and optionally clamped before dispatch. A direct move wins over
	/// _maxZoom, which wins over _maxOUTZoom, and any other call animates with ZoomOn. The callback
	/// is stored before dispatch because the coroutines read it from the field.
	/// </summary>
	public void ZoomOnPos(bool i_direct, Vector3 i_Pos, bool _checkMaxs = true, bool _maxZoom = false, bool _maxOUTZoom = false, bool _stopCoroutines = true, Callback _CallbackComplete = null)
	{
		this.m_TargetPos.x = i_Pos.x;
		this.m_TargetPos.y = i_Pos.y;
		this.m_TargetPos.z = this.m_Z_Camera;
		this.m_CallbackComplete = _CallbackComplete;
		if (_checkMaxs)
		{
			if (this.m_TargetPos.x > this.m_MaxXUp)
			{
				this.m_TargetPos.x = this.m_MaxXUp;
			}
			else if (this.m_TargetPos.x < this.m_MaxXDown)
			{
				this.m_TargetPos.x = this.m_MaxXDown;
			}
			if (this.m_TargetPos.y > this.m_MaxYUp)
			{
				this.m_TargetPos.y = this.m_MaxYUp;
			}
			else if (this.m_TargetPos.y < this.m_MaxYDown)
			{
				this.m_TargetPos.y = this.m_MaxYDown;
			}
		}
		if (i_direct)
		{
			// Stopping by name works because each of these coroutines is started by name; clearing
			// the flag re-enables input in Update.
			if (this.m_CoroutineStart && _stopCoroutines)
			{
				this.m_CoroutineStart = false;
				base.StopCoroutine("ZoomOn");
				base.StopCoroutine("ZoomOnMax");
				base.StopCoroutine("ZoomOutMax");
			}
			this.m_CameraTransform.position = this.m_TargetPos;
			this.ResetStyleSheets();
			if (_CallbackComplete != null)
			{
				// For direct moves the callback runs before this method returns.
				_CallbackComplete();
			}
		}
		else if (_maxZoom)
		{
			// Only a running coroutine with the same name is stopped before the new one starts.
			if (this.m_CoroutineStart)
			{
				base.StopCoroutine("ZoomOnMax");
			}
			base.StartCoroutine("ZoomOnMax");
		}
		else if (_maxOUTZoom)
		{
			if (this.m_CoroutineStart)
			{
				base.StopCoroutine("ZoomOutMax");
			}
			base.StartCoroutine("ZoomOutMax");
		}
		else
		{
			if (this.m_CoroutineStart)
			{
				base.StopCoroutine("ZoomOn");
			}
			base.StartCoroutine("ZoomOn");
		}
	}

	
	/// <summary>
	/// Snaps to the closest zoom, then rebuilds the limits for that size and clamps the current
	/// position to them.
	/// </summary>
	public void ZoomCameraMax()
	{
		this.m_CameraZoom.orthographicSize = this.m_MaxInZoom;
		if (CameraWorldMap.m_CallbackZoom != null)
		{
			CameraWorldMap.m_CallbackZoom(true);
		}
		this.ResetStyleSheets();
		this.SetupMaxs();
		this.ZoomOnPos(true, this.m_CameraTransform.position, true, false, false, true, null);
	}

	
	private IEnumerator ZoomOn()
	{
		// The callback is copied because the ZoomOnPos calls inside this coroutine replace the
		// field with null.
		Callback l_CallbackComplete = this.m_CallbackComplete;
		this.m_CoroutineStart = true;
		this.SetupMaxs(this.m_CameraZoom.orthographicSize, this.m_TargetPos);
		this.ValidTarget();
		while (this.m_CameraTransform.position != this.m_TargetPos)
		{
			yield return 0;
			// Moves a deltaTime*3 share of the remaining distance each frame, about 5% at 60 fps,
			// so the motion slows near the end.
			this.m_Pos = Vector3.Lerp(this.m_CameraTransform.position, this.m_TargetPos, Time.deltaTime * 3f);
			this.m_Pos.z = this.m_Z_Camera;
			this.m_CameraTransform.position = this.m_Pos;
			// Within 0.05 units the camera snaps onto the target, so the loop condition becomes
			// false.
			if (Vector3.Distance(this.m_CameraTransform.position, this.m_TargetPos) < 0.05f)
			{
				this.m_CameraTransform.position = this.m_TargetPos;
				this.ZoomOnPos(true, this.m_TargetPos, false, false, false, true, null);
			}
			this.ResetStyleSheets();
		}
		this.SetupMaxs();
		this.m_CoroutineStart = false;
		if (l_CallbackComplete != null)
		{
			l_CallbackComplete();
		}
		// i_direct is true, so the direct branch runs and the _maxZoom argument has no effect;
		// this only clamps to the limits for the current size.
		this.ZoomOnPos(true, this.m_CameraTransform.position, true, true, false, true, null);
		yield break;
	}

	
	private IEnumerator ZoomOnMax()
	{
		this.m_CoroutineStart = true;
		Vector3 _StartPos = this.m_CameraTransform.position;
		// Computed again after ValidTarget, because clamping may have moved the target.
		float _distStart = Vector3.Distance(_StartPos, this.m_TargetPos);
		float _StartZoom = this.m_CameraZoom.orthographicSize;
		float _pourcentage = 1f;
		float _size = 0f;
		this.SetupMaxs(this.m_MaxInZoom, this.m_TargetPos);
		this.ValidTarget();
		_distStart = Vector3.Distance(_StartPos, this.m_TargetPos);
		while (this.m_CameraTransform.position != this.m_TargetPos || this.m_CameraZoom.orthographicSize != this.m_MaxInZoom)
		{
			yield return 0;
			if (this.m_CameraTransform.position != this.m_TargetPos)
			{
				this.m_Pos = Vector3.Lerp(this.m_CameraTransform.position, this.m_TargetPos, Time.deltaTime * 5f);
				this.m_Pos.z = this.m_Z_Camera;
				// The zoom follows the share of distance covered before this frame's move: start
				// size 13, target size 7, 10 units at the start and 4 left gives 0.6, so the size
				// is 13-6*0.6=9.4.
				_pourcentage = (_distStart - Vector3.Distance(this.m_CameraTransform.position, this.m_TargetPos)) / _distStart;
				this.m_CameraTransform.position = this.m_Pos;
				if (Vector3.Distance(this.m_CameraTransform.position, this.m_TargetPos) < 0.05f)
				{
					this.m_CameraTransform.position = this.m_TargetPos;
					_pourcentage = 1f;
				}
			}
			// If the camera already sits at the target, the share stays 1 and the size jumps to
			// m_MaxInZoom on the first frame.
			if (this.m_CameraZoom.orthographicSize != this.m_MaxInZoom)
			{
				_size = _StartZoom - (_StartZoom - this.m_MaxInZoom) * _pourcentage;
				this.m_CameraZoom.orthographicSize = _size;
				if (this.m_CallbackZoomChange != null)
				{
					this.m_CallbackZoomChange(this.GetCurrentZoom());
				}
			}
			this.ResetStyleSheets();
		}
		this.SetupMaxs();
		this.m_CoroutineStart = false;
		this.m_CameraZoom.orthographicSize = this.m_MaxInZoom;
		if (CameraWorldMap.m_CallbackZoom != null)
		{
			CameraWorldMap.m_CallbackZoom(true);
		}
		// Read from the field at the end, so a ZoomOnPos call made during the animation replaces
		// it.
		if (this.m_CallbackComplete != null)
		{
			this.m_CallbackComplete();
		}
		this.ZoomOnPos(true, this.m_CameraTransform.position, true, false, false, true, null);
		if (this.m_CallbackZoomChange != null)
		{
			this.m_CallbackZoomChange(this.GetCurrentZoom());
		}
		yield break;
	}

	
	private IEnumerator ZoomOutMax()
	{
		this.m_CoroutineStart = true;
		Vector3 _StartPos = this.m_CameraTransform.position;
		float _distStart = Vector3.Distance(_StartPos, this.m_TargetPos);
		float _StartZoom = this.m_CameraZoom.orthographicSize;
		float _pourcentage = 1f;
		float _size = 0f;
		this.SetupMaxs(this.m_MaxOutZoom, this.m_TargetPos);
		this.ValidTarget();
		_distStart = Vector3.Distance(_StartPos, this.m_TargetPos);
		while (this.m_CameraTransform.position != this.m_TargetPos || this.m_CameraZoom.orthographicSize != this.m_MaxOutZoom)
		{
			yield return 0;
			if (this.m_CameraTransform.position != this.m_TargetPos)
			{
				this.m_Pos = Vector3.Lerp(this.m_CameraTransform.position, this.m_TargetPos, Time.deltaTime * 5f);
				this.m_Pos.z = this.m_Z_Camera;
				_pourcentage = (_distStart - Vector3.Distance(this.m_CameraTransform.position, this.m_TargetPos)) / _distStart;
				this.m_CameraTransform.position = this.m_Pos;
				if (Vector3.Distance(this.m_CameraTransform.position, this.m_TargetPos) < 0.05f)
				{
					this.m_CameraTransform.position = this.m_TargetPos;
					_pourcentage = 1f;
				}
			}
			if (this.m_CameraZoom.orthographicSize != this.m_MaxOutZoom)
			{
				// Same progress rule in the other direction: from 7 toward 13.29 at a share of 0.5
				// gives 10.145. A negative share, when the camera moved away, is held at the start
				// size.
				_size = _StartZoom + (this.m_MaxOutZoom - _StartZoom) * _pourcentage;
				if (_size < _StartZoom)
				{
					_size = _StartZoom;
				}
				this.m_CameraZoom.orthographicSize = _size;
				if (this.m_CallbackZoomChange != null)
				{
					this.m_CallbackZoomChange(this.GetCurrentZoom());
				}
			}
			this.ResetStyleSheets();
		}
		this.SetupMaxs();
		this.m_CoroutineStart = false;
		this.m_CameraZoom.orthographicSize = this.m_MaxOutZoom;
		if (CameraWorldMap.m_CallbackZoom != null)
		{
			CameraWorldMap.m_CallbackZoom(false);
		}
		if (this.m_CallbackComplete != null)
		{
			this.m_CallbackComplete();
		}
		this.ZoomOnPos(true, this.m_CameraTransform.position, true, false, false, true, null);
		if (this.m_CallbackZoomChange != null)
		{
			this.m_CallbackZoomChange(this.GetCurrentZoom());
		}
		yield break;
	}

	
	/// <summary>
	/// Returns A plus _distance along the unit direction to B; half of |AB| gives the midpoint, and
	/// when A equals B, Unity's Normalize returns zero, so the result is A.
	/// </summary>
	private Vector3 GetMiddle(Vector3 A, Vector3 B, float _distance)
	{
		return _distance * Vector3.Normalize(B - A) + A;
	}

	
	/// <summary>
	/// The centre may move only until a view edge meets a map edge. For a map centred at 0 and 20
	/// wide with a 12-wide view, the x range is -10+6=-4 to 10-6=4. If the view is wider than the
	/// map, the lower limit exceeds the upper one.
	/// </summary>
	private void SetupMaxs()
	{
		Vector3 _screenTopRight = Vector3.zero;
		Vector3 _mapBottomLeft = this.m_InterfaceMap_Transform.position;
		_mapBottomLeft.x -= this.m_InterfaceMap_Mesh.bounds.size.x / 2f;
		_mapBottomLeft.y -= this.m_InterfaceMap_Mesh.bounds.size.y / 2f;
		Vector3 _mapTopRight = this.m_InterfaceMap_Transform.position;
		_mapTopRight.x += this.m_InterfaceMap_Mesh.bounds.size.x / 2f;
		_mapTopRight.y += this.m_InterfaceMap_Mesh.bounds.size.y / 2f;
		Vector3 _viewBottomLeft = this.m_CameraZoom.ScreenToWorldPoint(Vector3.zero);
		_screenTopRight.x = (float)Screen.width;
		_screenTopRight.y = (float)Screen.height;
		_screenTopRight.z = 0f;
		Vector3 _viewTopRight = this.m_CameraZoom.ScreenToWorldPoint(_screenTopRight);
		float _viewWidth = _viewTopRight.x - _viewBottomLeft.x;
		float _viewHeight = _viewTopRight.y - _viewBottomLeft.y;
		this.m_MaxXDown = _mapBottomLeft.x + _viewWidth / 2f;
		this.m_MaxYDown = _mapBottomLeft.y + _viewHeight / 2f;
		this.m_MaxXUp = _mapTopRight.x - _viewWidth / 2f;
		this.m_MaxYUp = _mapTopRight.y - _viewHeight / 2f;
	}

	
	/// <summary>
	/// Same limits, computed with m_CameraMax set to _sizeCamera, so a coroutine can clamp for its
	/// final zoom before the visible camera reaches it.
	/// </summary>
	private void SetupMaxs(float _sizeCamera, Vector3 _position)
	{
		Vector3 _screenTopRight = Vector3.zero;
		this.m_CameraMax.orthographicSize = _sizeCamera;
		Vector3 _mapBottomLeft = this.m_InterfaceMap_Transform.position;
		_mapBottomLeft.x -= this.m_InterfaceMap_Mesh.bounds.size.x / 2f;
		_mapBottomLeft.y -= this.m_InterfaceMap_Mesh.bounds.size.y / 2f;
		Vector3 _mapTopRight = this.m_InterfaceMap_Transform.position;
		_mapTopRight.x += this.m_InterfaceMap_Mesh.bounds.size.x / 2f;
		_mapTopRight.y += this.m_InterfaceMap_Mesh.bounds.size.y / 2f;
		Vector3 _viewBottomLeft = this.m_CameraMax.ScreenToWorldPoint(Vector3.zero);
		_screenTopRight.x = (float)Screen.width;
		_screenTopRight.y = (float)Screen.height;
		_screenTopRight.z = 0f;
		Vector3 _viewTopRight = this.m_CameraMax.ScreenToWorldPoint(_screenTopRight);
		float _viewWidth = _viewTopRight.x - _viewBottomLeft.x;
		float _viewHeight = _viewTopRight.y - _viewBottomLeft.y;
		this.m_MaxXDown = _mapBottomLeft.x + _viewWidth / 2f;
		this.m_MaxYDown = _mapBottomLeft.y + _viewHeight / 2f;
		this.m_MaxXUp = _mapTopRight.x - _viewWidth / 2f;
		this.m_MaxYUp = _mapTopRight.y - _viewHeight / 2f;
	}

	
	/// <summary>
	/// Keeps i_PointSame at the same screen spot: the anchor's on-screen shift caused by the size
	/// change is added to the camera's screen position and converted back to world space. An anchor
	/// exactly at Vector3.zero is treated as having no anchor.
	/// </summary>
	private void ZoomCamera(float _dif, Vector3 i_PointSame, bool _validMax = true)
	{
		Vector3 _screenPointBefore = Vector3.zero;
		if (i_PointSame != Vector3.zero)
		{
			_screenPointBefore = this.m_CameraZoom.WorldToScreenPoint(i_PointSame);
		}
		// Out-of-range sizes are clamped; only the clamp at m_MaxInZoom raises CallbackZoom with
		// true, and reaching it exactly without going past raises false.
		this.m_CameraZoom.orthographicSize += _dif;
		if (this.m_CameraZoom.orthographicSize > this.m_MaxOutZoom)
		{
			if (CameraWorldMap.m_CallbackZoom != null)
			{
				CameraWorldMap.m_CallbackZoom(false);
			}
			this.m_CameraZoom.orthographicSize = this.m_MaxOutZoom;
		}
		else if (this.m_CameraZoom.orthographicSize < this.m_MaxInZoom)
		{
			if (CameraWorldMap.m_CallbackZoom != null)
			{
				CameraWorldMap.m_CallbackZoom(true);
			}
			this.m_CameraZoom.orthographicSize = this.m_MaxInZoom;
		}
		else if (CameraWorldMap.m_CallbackZoom != null)
		{
			CameraWorldMap.m_CallbackZoom(false);
		}
		if (this.m_CallbackZoomChange != null)
		{
			this.m_CallbackZoomChange(this.GetCurrentZoom());
		}
		this.m_Pos = this.m_CameraTransform.position;
		if (i_PointSame != Vector3.zero)
		{
			Vector3 _screenShift = this.m_CameraZoom.WorldToScreenPoint(i_PointSame);
			_screenShift.x -= _screenPointBefore.x;
			_screenShift.y -= _screenPointBefore.y;
			Vector3 _cameraScreenPos = this.m_CameraZoom.WorldToScreenPoint(this.m_CameraTransform.position);
			_cameraScreenPos.x += _screenShift.x;
			_cameraScreenPos.y += _screenShift.y;
			this.m_Pos = this.m_CameraZoom.ScreenToWorldPoint(_cameraScreenPos);
		}
		this.ResetStyleSheets();
		this.SetupMaxs();
		// The limits are rebuilt for the new size before the direct move, so the re-centred
		// position is clamped to them.
		this.ZoomOnPos(true, this.m_Pos, true, false, false, true, null);
	}

	
	/// <summary>
	/// Same clamping and notifications as the overload above, but the camera position is neither
	/// moved nor clamped.
	/// </summary>
	private void ZoomCamera(float _dif)
	{
		this.m_CameraZoom.orthographicSize += _dif;
		if (this.m_CameraZoom.orthographicSize > this.m_MaxOutZoom)
		{
			if (CameraWorldMap.m_CallbackZoom != null)
			{
				CameraWorldMap.m_CallbackZoom(false);
			}
			this.m_CameraZoom.orthographicSize = this.m_MaxOutZoom;
		}
		else if (this.m_CameraZoom.orthographicSize < this.m_MaxInZoom)
		{
			if (CameraWorldMap.m_CallbackZoom != null)
			{
				CameraWorldMap.m_CallbackZoom(true);
			}
			this.m_CameraZoom.orthographicSize = this.m_MaxInZoom;
		}
		else if (CameraWorldMap.m_CallbackZoom != null)
		{
			CameraWorldMap.m_CallbackZoom(false);
		}
		if (this.m_CallbackZoomChange != null)
		{
			this.m_CallbackZoomChange(this.GetCurrentZoom());
		}
		this.ResetStyleSheets();
		this.SetupMaxs();
	}

	
	/// <summary>
	/// Called after every position or size change.
	/// </summary>
	private void ResetStyleSheets()
	{
		foreach (StyleSheet styleSheet in this.m_StyleSheets)
		{
			styleSheet.ResetStyleSheet(true);
		}
	}

	
	private void OnZoomTopReached()
	{
		base.StartCoroutine("ZoomOnBottom");
	}

	
	/// <summary>
	/// The target is set before the wait but passed again into ZoomOnPos; stopCoroutines false
	/// keeps the sweep's input lock in place.
	/// </summary>
	private IEnumerator ZoomOnBottom()
	{
		this.m_TargetPos.x = this.m_CameraMax.transform.position.x;
		this.m_TargetPos.y = this.m_MaxYDown;
		yield return new WaitForSeconds(1f);
		this.ZoomOnPos(false, this.m_TargetPos, true, false, true, false, new Callback(this.OnZoomBottomReached));
		yield break;
	}

	
	private void OnZoomBottomReached()
	{
		base.StartCoroutine("ZoomOnLevel1");
	}

	
	/// <summary>
	/// No callback is given, so when ZoomOnMax finishes it clears m_CoroutineStart and input comes
	/// back.
	/// </summary>
	private IEnumerator ZoomOnLevel1()
	{
		yield return new WaitForSeconds(1f);
		this.ZoomOnPos(false, this.m_Level1Pos, false, true, false, false, null);
		yield break;
	}

	
	public void OnBeginMove()
	{
		this.m_InMove = true;
	}

	
	public void OnStopMove()
	{
		this.m_InMove = false;
	}

	
	/// <summary>
	/// Returns 0 at m_MaxInZoom and 1 at m_MaxOutZoom: with 7 and 13.29, a size of 10.145 gives
	/// 0.5. If both limits are equal, the float division gives infinity or NaN.
	/// </summary>
	public float GetCurrentZoom()
	{
		return (this.m_CameraZoom.orthographicSize - this.m_MaxInZoom) / (this.m_MaxOutZoom - this.m_MaxInZoom);
	}
}
