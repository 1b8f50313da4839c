/*
 * Stacks modal popups loaded from Resources in front of the UI, ordering them by priority along
 * the z axis of a dedicated camera rig. Show and hide requests share one gate: when nothing is
 * running the work happens at once, otherwise the request is queued. After each show or hide,
 * ProcessPopupWaiting runs the next queued show, then the next queued hide, until both queues are
 * empty and the gate reopens. The first popup shown takes the UIManager cameras aside and
 * registers the collision camera, and hiding the last popup puts them back. Each show pushes, and
 * each hide pops, a NoodleBackHandler state chosen by popup kind.
 */
using UnityEngine;
using System.Collections.Generic;
using BriteLix;

public class PopupManager : MonoBehaviour
{
	//--------------------------------------------------------------------------
	// MEMBERS
	
	const float					m_DepthBaseCam = -10;

	/// <summary>
	/// Priority restored as m_HighestPriority when the last popup closes, and the camera index at
	/// which the collision camera is registered.
	/// </summary>
	const int					m_PriorityDefault = 0;
	
	/// <summary>
	/// Its parent transform is the rig that SetCamera moves, so it must have a parent before Awake
	/// runs.
	/// </summary>
	public Camera				m_CameraPopup;
	/// <summary>
	/// Registered with UIManager while any popup is open; its far clip plane moves in step with
	/// m_CameraPopup's.
	/// </summary>
	public Camera				m_CameraPopupCollision;

	/// <summary>
	/// Parent of every instantiated popup.
	/// </summary>
	public GameObject			m_PopupLayerList;

	/// <summary>
	/// Open popups from bottom to top: the last entry is the top and current popup, and a popup
	/// added on top sits m_DepthPopup lower in z than the previous top.
	/// </summary>
	public List<BasePopup>		m_ListPopup = new List<BasePopup>();

	[HideInInspector]
	public BasePopup			m_CurrentPopup;

	[HideInInspector]
	public int					m_HighestPriority;
	
	/// <summary>
	/// Scratch references for the popup being built by ShowPopupSync; the first two are reset to
	/// null once it is placed.
	/// </summary>
	private GameObject			m_PrefabPopup;
	private GameObject			m_InstancePopup;
	private BasePopup			m_ScriptPopup;
	
	/// <summary>
	/// Parent of m_CameraPopup, moved along z as popups are stacked and removed.
	/// </summary>
	private Transform			m_CameraTransform;
	private Vector3				m_VectorMovePosition = Vector3.zero;

	private static PopupManager	s_Instance;

	/// <summary>
	/// Show requests that arrived while m_PopupProcessing was set, served first in, first out.
	/// </summary>
	private List<InfoAddPopup>	m_ListInfoAddPopup;
	/// <summary>
	/// Popups whose hide arrived while busy; served only after every queued show.
	/// </summary>
	private List<BasePopup>		m_ListHidePopup;
	/// <summary>
	/// True while a show or hide, and the chain of queued requests it drains, is running.
	/// </summary>
	private bool				m_PopupProcessing;

	/// <summary>
	/// Set in Start; every show and hide call plays its sound through it.
	/// </summary>
	private FabricManagerExt	m_AudioManager;
	
	//--------------------------------------------------------------------------
	// DATA DEFINITION
	public class InfoAddPopup
	{
		/// <summary>
		/// Captures the arguments of a show request made while another was running, so
		/// ProcessPopupWaiting can replay it unchanged.
		/// </summary>
		public ApplicationConfig.POPUP		m_Popup = ApplicationConfig.POPUP.None;
		public int							m_Priority;
		public PopupManager.SetInfoPopup	m_info;
		public bool							m_OnlyMe;
		public Callback<BasePopup>			m_CallbackAddPopup;
		
		
		public InfoAddPopup(ApplicationConfig.POPUP i_Popup, int i_Priority, PopupManager.SetInfoPopup i_info, bool i_OnlyMe, Callback<BasePopup> i_CallbackAddPopup)
		{
			this.m_Popup				= i_Popup;
			this.m_Priority				= i_Priority;
			this.m_info					= i_info;
			this.m_OnlyMe				= i_OnlyMe;
			this.m_CallbackAddPopup		= i_CallbackAddPopup;
			
		}
	}
	
	/// <summary>
	/// Base with no members; ShowGenericPopup hands an instance to the popup's SetInfoPopup, which
	/// reads the concrete subtype.
	/// </summary>
	public abstract class SetInfoPopup
	{
		
		
	}
	/// <summary>
	/// This and the subclasses below only carry fields for a popup to read; each full constructor
	/// copies its arguments unchanged, and each empty constructor leaves every field null or false.
	/// </summary>
	public class SetInfoConfirm : SetInfoPopup
	{
		public string       s_Title;
		public string       s_Message;
		public Callback 	s_CallBackYes;
		public Callback		s_CallBackNo;
		public string		s_TextBtnYes;
		public string		s_TextBtnNo;


		public SetInfoConfirm() { }
		public SetInfoConfirm(string Title, string Message, Callback CallBackYes, Callback CallBackNo, string TextBtnYes, string TextBtnNo)
		{
			this.s_Title		= Title;
			this.s_Message		= Message;
			this.s_CallBackYes	= CallBackYes;
			this.s_CallBackNo	= CallBackNo;
			this.s_TextBtnYes	= TextBtnYes;
			this.s_TextBtnNo	= TextBtnNo;

		}

	}
	public class SetInfoHelpPopup : SetInfoPopup
	{
		public string       s_Title;
		public string       s_Message;
		public string       s_Message2;
		public Callback 	s_Callback1;
		public string		s_TextBtn1;
		public string		s_Image;
		public string		s_Image2;
		public bool			s_Localized;

		public SetInfoHelpPopup() { }
		public SetInfoHelpPopup(string Title, string Message, string Message2, Callback CallBack1, string TextBtn1, string Image, string Image2, bool Localized)
		{
			this.s_Title		= Title;
			this.s_Message		= Message;
			this.s_Message2		= Message2;
			this.s_Callback1	= CallBack1;
			this.s_TextBtn1		= TextBtn1;
			this.s_Image		= Image;
			this.s_Image2		= Image2;
			this.s_Localized	= Localized;
		}
	}
	public class SetInfoOneButton : SetInfoPopup
	{
		public string       s_Title;
		public string       s_Message;
		public Callback 	s_Callback1;
		public string		s_TextBtn1;

		public SetInfoOneButton() { }
		public SetInfoOneButton(string Title, string Message, Callback CallBack1, string TextBtn1)
		{
			this.s_Title		= Title;
			this.s_Message		= Message;
			this.s_Callback1	= CallBack1;
			this.s_TextBtn1		= TextBtn1;
		}
	}
	public class SetInfoTwoButton : SetInfoPopup
	{
		public string       s_Title;
		public string       s_Message;
		public Callback 	s_Callback1;
		public string		s_TextBtn1;
		public Callback		s_Callback2;
		public string		s_TextBtn2;

		public SetInfoTwoButton() { }
		public SetInfoTwoButton(string Title, string Message, Callback CallBack1, string TextBtn1, Callback CallBack2, string TextBtn2)
		{
			this.s_Title		= Title;
			this.s_Message		= Message;
			this.s_Callback1	= CallBack1;
			this.s_TextBtn1		= TextBtn1;
			this.s_Callback2	= CallBack2;
			this.s_TextBtn2		= TextBtn2;
		}
	}
	public class SetInfoThreeButton : SetInfoPopup
	{
		public string       s_Title;
		public string       s_Message;
		public Callback 	s_Callback1;
		public string		s_TextBtn1;
		public Callback		s_Callback2;
		public string		s_TextBtn2;
		public Callback		s_Callback3;
		public string		s_TextBtn3;
		
		public SetInfoThreeButton() { }
		public SetInfoThreeButton(string Title, string Message, Callback CallBack1, string TextBtn1, Callback CallBack2, string TextBtn2, Callback CallBack3, string TextBtn3)
		{
			this.s_Title		= Title;
			this.s_Message		= Message;
			this.s_Callback1	= CallBack1;
			this.s_TextBtn1		= TextBtn1;
			this.s_Callback2	= CallBack2;
			this.s_TextBtn2		= TextBtn2;
			this.s_Callback3	= CallBack3;
			this.s_TextBtn3		= TextBtn3;
		}
	}
	public class SetInfoProgress : SetInfoPopup
	{
		public string	s_Title;
		public CallbackReturn<float>	s_Callback;
		public Callback	s_CallbackEnd;
		
		public SetInfoProgress() { }
		public SetInfoProgress(string i_Title, CallbackReturn<float> i_Callback, Callback i_CallbackEnd)
		{
			this.s_Title		= i_Title;
			this.s_Callback		= i_Callback;
			this.s_CallbackEnd	= i_CallbackEnd;
		}
	}
	//--------------------------------------------------------------------------
	// GET / SET
	
	
	public static PopupManager Instance
	{
		// Null until the first Awake, and again after that instance is destroyed.
		get
		{
			return s_Instance;
		}
	}
	
	//--------------------------------------------------------------------------
	// MONOBEHAVIOUR & INTERFACE METHODS
	
	void OnDestroy()
	{
		m_ListPopup.Clear ();
		m_CameraPopup = null;
		m_CameraPopupCollision = null;
		m_PopupLayerList = null;
		m_CurrentPopup = null;
		
		m_PrefabPopup = null;
		m_InstancePopup = null;
		m_ScriptPopup = null;
		
		m_CameraTransform = null;
		
		m_ListInfoAddPopup = null;
		m_ListHidePopup = null;
		
		// Cleared only when it points here, so destroying a duplicate leaves the live manager
		// registered.
		if (s_Instance == this)
			s_Instance = null;
	}

	// Use this for initialization
	void Awake()
	{
		// The first instance becomes the singleton; a later one destroys its own GameObject.
		if (PopupManager.s_Instance == null)
		{
			PopupManager.s_Instance = this;
		} else {
			Destroy(gameObject);
		}
		transform.position = new Vector3 (10000, 0, 0);

		// Requires m_CameraPopup to have a parent, which becomes the rig moved by SetCamera.
		m_CameraTransform = m_CameraPopup.transform.parent;
	
		// Queues start empty and the gate open.
		m_ListInfoAddPopup = new List<InfoAddPopup>();
		m_ListHidePopup = new List<BasePopup>();
		m_PopupProcessing = false;
	}

	void Start()
	{
		// Shifts the rig by the base depth: SetCamera(-10) raises its z by 10 and shortens both
		// far clip planes by 10.
		this.SetCamera(m_DepthBaseCam);
		
		m_AudioManager = FabricManagerExt.Instance;
	}

	// Update is called once per frame
	void Update()
	{
		
	}
	
	//--------------------------------------------------------------------------
	// PUBLIC METHODS 
	public void ShowPopup(ApplicationConfig.POPUP i_Popup)
	{
		// Uses the current highest priority, so AddPopup's >= branch puts the popup on top.
		this.ShowPopup (i_Popup, m_HighestPriority);
	}
	public void ShowPopup(ApplicationConfig.POPUP i_Popup, Callback<BasePopup> i_CallbackAddPopup)
	{
		this.ShowPopup (i_Popup, m_HighestPriority, false, i_CallbackAddPopup);
	}

	public void ShowPopup(ApplicationConfig.POPUP i_Popup, int i_Priority, bool i_OnlyMe = false, Callback<BasePopup> i_CallbackAddPopup = null)
	{
		// Runs now if idle, otherwise queues; the sound plays in either case.
		if (!m_PopupProcessing)
		{
			m_PopupProcessing = true;
			this.ShowPopupSync(i_Popup, i_Priority, null, i_OnlyMe, i_CallbackAddPopup);
		}
		else
		{
			InfoAddPopup t_Info = new InfoAddPopup(i_Popup, i_Priority, null, i_OnlyMe, i_CallbackAddPopup);
			m_ListInfoAddPopup.Add (t_Info);
		}
		this.PlayPopupIn ();
	}

	public void ShowGenericPopup(ApplicationConfig.POPUP i_Popup, SetInfoPopup i_info)
	{
		this.ShowGenericPopup(i_Popup, m_HighestPriority, i_info);
	}
	public void ShowGenericPopup(ApplicationConfig.POPUP i_Popup, int i_Priority, SetInfoPopup i_info, bool i_OnlyMe = false, Callback<BasePopup> i_CallbackAddPopup = null)
	{
		// Same gate as ShowPopup, but the info object travels with the request.
		if (!m_PopupProcessing)
		{
			m_PopupProcessing = true;
			this.ShowPopupSync(i_Popup, i_Priority, i_info, i_OnlyMe, i_CallbackAddPopup);
		}
		else
		{
			InfoAddPopup t_Info = new InfoAddPopup(i_Popup, i_Priority, i_info, i_OnlyMe, i_CallbackAddPopup);
			m_ListInfoAddPopup.Add (t_Info);
		}
		this.PlayPopupIn ();
	}

	public void HidePopup(BasePopup i_Popup)
	{
		// Runs now only when idle; otherwise it waits until every queued show has been served.
		if (!m_PopupProcessing)
		{
			m_PopupProcessing = true;
			this.HidePopupSync(i_Popup);
		}
		else
		{
			m_ListHidePopup.Add(i_Popup);
		}
		this.PlayPopupOut ();
	}

	public BasePopup FindPopup(ApplicationConfig.POPUP i_Popup)
	{
		BasePopup t_Popup = null;
		
		// Matches by GameObject name, which ShowPopupSync sets to the enum name; returns null when
		// none matches, and the lowest match in the stack when the same kind is open twice.
		t_Popup = m_ListPopup.Find(
			delegate (BasePopup p_Popup)
			{
				return p_Popup.m_RefGameObject.name == i_Popup.ToString();
			});
		
		return t_Popup;
	}

	private void PlayPopupIn()
	{
		m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_popup_in);
	}

	private void PlayPopupOut()
	{
		m_AudioManager.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_popup_out);
	}
	//--------------------------------------------------------------------------
	// PRIVATE METHODS 

	private void ShowPopupSync(ApplicationConfig.POPUP i_Popup, int i_Priority, SetInfoPopup i_info, bool i_OnlyMe = false, Callback<BasePopup> i_CallbackAddPopup = null)
	{
		// Pushes a back-handler state by popup kind; HidePopupSync pops a state chosen by popup
		// class, so the two mappings must stay in step.
		if (i_Popup == ApplicationConfig.POPUP.ResultPopup) 
		{
			NoodleBackHandler.setState(NoodleBackHandler.NoodleBackState.LEVEL_END);
		} 
		else if (i_Popup == ApplicationConfig.POPUP.UnlockCharacterPopup) 
		{
			NoodleBackHandler.setState(NoodleBackHandler.NoodleBackState.CHAR_UNLOCKED);
		}
		else if (i_Popup == ApplicationConfig.POPUP.StoryPopup1 
			|| i_Popup == ApplicationConfig.POPUP.StoryPopup2 
			|| i_Popup == ApplicationConfig.POPUP.StoryPopup3
			|| i_Popup == ApplicationConfig.POPUP.StoryPopup4 
			|| i_Popup == ApplicationConfig.POPUP.StoryPopup5) 
		{
			NoodleBackHandler.setState(NoodleBackHandler.NoodleBackState.CINEMATIC);
		} 
		else if (i_Popup == ApplicationConfig.POPUP.OneButtonPopup) 
		{
			NoodleBackHandler.setState(NoodleBackHandler.NoodleBackState.ONEBUTTON);
		} 
		else 
		{
			NoodleBackHandler.setState(NoodleBackHandler.NoodleBackState.POPUP);
		}

		// First popup: hand the UI cameras over to the popup display before stacking.
		if (m_ListPopup.Count <= 0)
		{
			this.InitPopupDisplay();
		}
		
		// The resource path is Popups/ plus the enum name, and the instance is renamed to that
		// name so FindPopup can match it.
		m_PrefabPopup = Resources.Load("Popups/" + i_Popup.ToString()) as GameObject;
		m_InstancePopup = Instantiate(m_PrefabPopup) as GameObject;
		m_InstancePopup.name = i_Popup.ToString();
		
		m_ScriptPopup = m_InstancePopup.GetComponent<BasePopup>();
		m_ScriptPopup.m_Transform.parent = m_PopupLayerList.transform;
		m_ScriptPopup.m_Priority = i_Priority;
		m_ScriptPopup.m_OnlyMe = i_OnlyMe;

		this.AddPopup(m_ScriptPopup, i_Priority);
		// The last entry is the top even when the new popup was inserted lower down.
		m_CurrentPopup = m_ListPopup[m_ListPopup.Count - 1];
		this.SetVisibleOnlyMe();
		
		if (i_Priority > m_HighestPriority)
		{
			m_HighestPriority = i_Priority;
		}
		
		m_PrefabPopup = null;
		m_InstancePopup = null;
		
		if (i_info != null)
		{
			m_ScriptPopup.SetInfoPopup (i_info);
		}
		
		// Runs after SetInfoPopup, so the callback sees the popup already filled in.
		if (i_CallbackAddPopup != null)
		{
			i_CallbackAddPopup(m_ScriptPopup);
		}
		
		// Serves the next queued request, which calls back here in turn; the chain ends when both
		// queues are empty.
		this.ProcessPopupWaiting();
	}
	
	private void HidePopupSync(BasePopup i_Popup)
	{
		// Compares exact runtime classes, so a subclass of these popups falls to the generic POPUP
		// state.
		if (i_Popup.GetType () == typeof(ResultPopup)) 
		{
			NoodleBackHandler.popState(NoodleBackHandler.NoodleBackState.LEVEL_END);
		} 
		else if (i_Popup.GetType () == typeof(UnlockCharacterPopup)) 
		{
			NoodleBackHandler.popState(NoodleBackHandler.NoodleBackState.CHAR_UNLOCKED);
		} 
		else if (i_Popup.GetType () == typeof(StoryPopup))
		{
			NoodleBackHandler.popState(NoodleBackHandler.NoodleBackState.CINEMATIC);
		}
		else if (i_Popup.GetType () == typeof(OneButtonPopup)) 
		{
			NoodleBackHandler.popState(NoodleBackHandler.NoodleBackState.ONEBUTTON);
		} 
		else 
		{
			NoodleBackHandler.popState(NoodleBackHandler.NoodleBackState.POPUP);
		}
		
		int t_iPopup = m_ListPopup.FindIndex(
			delegate (BasePopup p_Popup) 
			{ 
			return p_Popup == i_Popup;
		});
		
		// Moves the popup off the Popup and PopupCollision layers that the cameras here use.
		i_Popup.m_RefGameObject.SetLayerRecursively(LayerMask.NameToLayer(ApplicationConfig.LAYER.NoCamera.ToString ()));
		
		// Popups above it shift back by the removed depth to close the gap. Example: depths of 5
		// at z -10, -15, -20; hiding the one at -15 moves the top from -20 to -15.
		for (int i = t_iPopup + 1; i < m_ListPopup.Count; i++)
		{
			SetPositionPopup(m_ListPopup[i].m_Transform.position.z + i_Popup.m_DepthPopup, m_ListPopup[i]);
		}
		
		// Reverses the SetCamera call made when the popup was added.
		this.SetCamera(-1 * i_Popup.m_DepthPopup);
		
		m_ListPopup.Remove(i_Popup);
		
		int t_Count = m_ListPopup.Count;
		if (t_Count > 0)
		{
			m_CurrentPopup = m_ListPopup[t_Count - 1];
			
			m_HighestPriority = m_CurrentPopup.m_Priority;
			
			// True only when the removed popup was the top. With A, B, C, hiding C leaves count 2,
			// equal to its old index, so B takes the PopupCollision layer back; hiding B leaves
			// C's layer unchanged.
			if (t_iPopup == m_ListPopup.Count)
			{
				this.SetLayerPopup(m_CurrentPopup, null);
			}
		} else 
		{
			// Last popup closed: remove the collision camera at index 0, restore the saved UI
			// cameras at their old indices, then forget them.
			m_HighestPriority = m_PriorityDefault;
			UIManager.instance.RemoveCamera(0);
			EZCameraSettings t_CameraSettings;
			for (int i = 0; i < UIManager.instance.m_ListCameraSettings.Count; i++)
			{
				t_CameraSettings = UIManager.instance.m_ListCameraSettings [i];
				
				UIManager.instance.AddCamera (t_CameraSettings.camera, t_CameraSettings.mask, t_CameraSettings.rayDepth, i);
			}
			m_CurrentPopup = null;
			UIManager.instance.m_ListCameraSettings.Clear ();
			
		}
		
		this.SetVisibleOnlyMe();
		
		i_Popup.HidePopup ();
		
		this.ProcessPopupWaiting();
	}
	
	private void InitPopupDisplay()
	{
		// Walks from the end so removing index i never shifts a camera not yet saved, and
		// inserting at 0 keeps the saved list in the original order.
		for (int i = UIManager.instance.uiCameras.Length - 1; i >= 0; i --)
		{
			UIManager.instance.m_ListCameraSettings.Insert(0, UIManager.instance.uiCameras[i]);
			UIManager.instance.RemoveCamera(i);
		}

		// The popup camera draws nothing until SetVisibleOnlyMe sets a mask.
		m_CameraPopup.cullingMask = 0;

		UIManager.instance.AddCamera(this.m_CameraPopupCollision, 1 << LayerMask.NameToLayer(ApplicationConfig.LAYER.PopupCollision.ToString()), Mathf.Infinity, m_PriorityDefault);
	}
	
	private void AddPopup(BasePopup i_CurrentPopup, int i_Priority)
	{
		// Empty stack: the bottom popup sits at the base depth of -10.
		if (m_ListPopup.Count <= 0)
		{
			this.SetCamera(i_CurrentPopup.m_DepthPopup);
			
			this.SetPositionPopup(m_DepthBaseCam, i_CurrentPopup);
			this.SetLayerPopup(i_CurrentPopup, null);
			m_ListPopup.Add(i_CurrentPopup);
		} else if (i_Priority >= m_HighestPriority)
		{
			this.SetCamera(i_CurrentPopup.m_DepthPopup);
			
			this.SetPositionPopup(m_ListPopup[m_ListPopup.Count - 1].m_Transform.position.z - i_CurrentPopup.m_DepthPopup, i_CurrentPopup);
			this.SetLayerPopup(i_CurrentPopup, m_CurrentPopup);
			m_ListPopup.Add(i_CurrentPopup);
		} else
		{
			this.InsertPopup(i_CurrentPopup, i_Priority);
		}
	}
	
	private void InsertPopup(BasePopup i_CurrentPopup, int i_Priority)
	{
		// Finds the first popup whose priority is at least the new one's, so the new popup goes
		// below all equal ones. Example with depths of 5, A at -10 and B at -15, B found: B moves
		// to -20 and the new popup lands at -20 + 5 = -15.
		int t_iPopup = m_ListPopup.FindIndex(
			delegate(BasePopup p_Popup) 
			{ 
				return p_Popup.m_Priority >= i_Priority;
			});
		this.SetCamera(i_CurrentPopup.m_DepthPopup);
		for (int i = m_ListPopup.Count - 1; i >= t_iPopup; i--)
		{
			SetPositionPopup(m_ListPopup[i].m_Transform.position.z - i_CurrentPopup.m_DepthPopup, m_ListPopup[i]);
		}
		
		BasePopup tempPopup = m_ListPopup[t_iPopup];
		SetPositionPopup(tempPopup.m_Transform.position.z + tempPopup.m_DepthPopup, i_CurrentPopup);
		
		m_ListPopup.Insert(t_iPopup, i_CurrentPopup);
	}

	/// <summary>
	/// Moves the rig to lower z by the depth and lengthens both far clip planes by the same amount;
	/// a negative value reverses the change.
	/// </summary>
	private void SetCamera (float i_DepthPopup)
	{
		m_VectorMovePosition = m_CameraTransform.position;
		
		m_VectorMovePosition.z -= i_DepthPopup;
		m_CameraPopup.farClipPlane += i_DepthPopup;
		m_CameraPopupCollision.farClipPlane += i_DepthPopup;
		
		m_CameraTransform.position = m_VectorMovePosition;
	}

	/// <summary>
	/// Only z comes from the argument; x and y follow the camera rig.
	/// </summary>
	private void SetPositionPopup(float i_Position, BasePopup i_Popup)
	{
		m_VectorMovePosition = m_CameraTransform.position;
		m_VectorMovePosition.z = i_Position;
		
		i_Popup.m_Transform.position = m_VectorMovePosition;
	}
	
	/// <summary>
	/// Either argument may be null; the first gets the PopupCollision layer and the second the
	/// Popup layer.
	/// </summary>
	private void SetLayerPopup(BasePopup i_CollisionPopup, BasePopup i_DisplayPopup)
	{
		if (i_CollisionPopup != null)
		{
			i_CollisionPopup.SetLayerScreen(ApplicationConfig.LAYER.PopupCollision.ToString());
		}
		
		if (i_DisplayPopup != null)
		{
			i_DisplayPopup.SetLayerScreen(ApplicationConfig.LAYER.Popup.ToString());
		}
	}
	
	/// <summary>
	/// With an OnlyMe popup on top, the popup camera culls everything; otherwise it draws only the
	/// PopupCollision layer. Nothing changes when no popup is open.
	/// </summary>
	private void SetVisibleOnlyMe()
	{
		if (m_CurrentPopup != null)
		{
			if (m_CurrentPopup.m_OnlyMe)
			{
				m_CameraPopup.cullingMask = 0;
			} else
			{
				m_CameraPopup.cullingMask = 1 << LayerMask.NameToLayer(ApplicationConfig.LAYER.PopupCollision.ToString());
			}
		}
	}
	
	private void ProcessPopupWaiting()
	{
		// Shows come first: every queued show is served before any queued hide.
		if (m_ListInfoAddPopup.Count > 0)
		{
			InfoAddPopup t_Info = m_ListInfoAddPopup[0];
			m_ListInfoAddPopup.RemoveAt(0);			
			this.ShowPopupSync(t_Info.m_Popup, t_Info.m_Priority, t_Info.m_info, t_Info.m_OnlyMe, t_Info.m_CallbackAddPopup);
		} else if (m_ListHidePopup.Count > 0)
		{
			BasePopup t_Popup = m_ListHidePopup[0];
			m_ListHidePopup.RemoveAt(0);
			this.HidePopupSync(t_Popup);
		} else
		{
			m_PopupProcessing = false;
		}
	}
}
