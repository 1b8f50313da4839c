/*
 * Runs a level through a three-state machine: Intro waits until the UnlockScreen message switches
 * it to Game, and Win or Lose switch it to Outro. Entering Outro pauses time and shows the
 * end-level popup. Pausing sets Time.timeScale to 0, and Resume restores the scale last stored by
 * ChangeTimeScale. Start builds the states before initialising ProgressionManager.
 */
using UnityEngine; 
 
public class LevelManager : BaseManager
{
	// state machine
	private StateMachine 	m_SM;	
	public enum States {	
		Intro = 0,
		Game,
		Outro
	};
	
	// time pausing 
	private bool 			m_Paused        = false;
	private float			m_CurrentTimeScale = 1;
	public bool IsPaused { 		
		get { return m_Paused; }
	}
	
	// Pseudo-static stuff
	private static LevelManager m_Instance;
	public static LevelManager	Instance {
		get { return m_Instance; }
	}
	
	// Unity overriden stuff
	protected override void OnDestroy () {
		base.OnDestroy ();
		// Only the registered instance clears the static, so destroying a duplicate leaves the
		// original reachable.
		if (m_Instance == this)
			m_Instance = null; 
		m_SM.Destroy();
		m_SM = null;
		Messenger.RemoveListener(ApplicationConfig.MESSAGE.UnlockScreen.ToString(), OnTransitionOut);
	}

	protected override void Awake () {
		base.Awake ();
		if (m_Instance == null) {
			m_Instance = this;
		} else {
			Destroy (this.gameObject);	
		}
		// The UnlockScreen message moves the machine from Intro into Game.
		Messenger.AddListener(ApplicationConfig.MESSAGE.UnlockScreen.ToString(), OnTransitionOut);
	}
	
	// Use this for initialization
	private void Start () {
		InitStates();	
		InitLevel();
	}
	
	// Update is called once per frame
	private void Update () {
		m_SM.OnUpdate();
	}
	
	// State: Intro
	private void State_intro_update() {
	}
	
	// State: Game
	private void State_game_update() {
		// While unpaused, the level is won automatically once the time since load exceeds the
		// configured limit.
		if (!IsPaused && Time.timeSinceLevelLoad > ApplicationConfig.INTEGER_FIVE) {
			Win();
		}
	}
	
	private void State_outro_load() {
		EndLevel();
	}
	
	// used eg by pause popup
	public void Pause () {
		m_Paused = true;
		ApplyTimeScale(0);
	}

	public void Resume () {
		m_Paused = false;
		ApplyTimeScale(m_CurrentTimeScale);
	}
	
	// used by level specific codes
	public void ChangeTimeScale(float i_TimeScale) {
		// Only stores the scale; it takes effect at the next Resume.
		m_CurrentTimeScale = i_TimeScale;
	}	
	
	public void ApplyTimeScale(float i_TimeScale) {
		Time.timeScale = i_TimeScale;
	}
	
	public void Win() {
		ProgressionManager.Instance.m_LevelCompleted = true;
		m_SM.SetState((int)States.Outro);
	}
	
	public void Lose() {
		ProgressionManager.Instance.m_LevelCompleted = false;
		m_SM.SetState((int)States.Outro);	
	}
	
	private void OnTransitionOut(){
		m_SM.SetState((int)States.Game);
	}
	
	// Region: Manager init
	private void InitStates() {
		// create machine
		m_SM = new StateMachine();
		
		// add states
		m_SM.AddState((int)States.Intro);
		m_SM.AddState((int)States.Game);
		m_SM.AddState((int)States.Outro);

		// register callbacks
		m_SM.AddCallback((int)States.Intro, StateMachine.CallbackType.UPDATE, State_intro_update);
		m_SM.AddCallback((int)States.Game, StateMachine.CallbackType.UPDATE, State_game_update);
		// Outro uses a LOAD callback, so EndLevel runs once when the state is entered rather than
		// every frame.
		m_SM.AddCallback((int)States.Outro, StateMachine.CallbackType.LOAD, State_outro_load);

		// load the first state
		m_SM.SetState((int)States.Intro);
	}
	
	private void InitLevel() {
		ProgressionManager.Instance.Init();
	}
	
	// Actions
	private void EndLevel() {
		// Pausing first freezes gameplay behind the popup.
		Pause();
		PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.EndLevelPopup);
	}
	
}
