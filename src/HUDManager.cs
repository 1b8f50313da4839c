/*
 * Runs the in-game HUD as a singleton. From Start on, every ComboManager score change moves the
 * star meter along the current level's three star thresholds. Callers trigger the chain-reaction
 * and power-drain animations, set the power meter text, and enable or disable the pause and retry
 * buttons.
 */
using UnityEngine;
using System.Collections;

public class HUDManager : BaseManager {
	
	private static HUDManager m_Instance;
	public static HUDManager Instance { get { return m_Instance; } }	
	
	// Public 
	public UIButton m_ButtonPause;
	public UIButton m_ButtonRetry;
	public SpriteText m_PowerMeter;
	public UIProgressBar m_StarMeter;
	
	public int m_CounterPercentModifier             = 10;
	public int m_CounterModifierLimitMin            = 5;
	public int m_CounterModifierLimitMax            = 50;
	public Animation m_PowerDrainFX;
	public Animation m_ChainReactionFX;
	public SpriteText m_ChainReactionTxt;
	
	private string m_PowerDrainAnimId               = "fxPowerDrain";
	private string m_ChainReactionLvId              = "fxChainReactionLv";
	private string m_Lv1Text						= "Excellent!";
	private string m_Lv2Text						= "Awesome!";
	private string m_Lv3Text						= "Rock Star!";
	
	// Unity Functions
	protected override void OnDestroy () {
		base.OnDestroy ();
		// Clearing the static reference stops other code from reaching this destroyed HUD through
		// Instance.
		m_Instance = null; 
		m_ButtonPause = null;
		m_ButtonRetry = null;
	}
	
	// Init all objects
	protected override void Awake()
	{	
		m_Instance = this;
	}	
	
	// Use this for initialization		
	void Start () {
		UpdateScore();
		ShowPowerMeter(0);
		// From here on, every score change reported by ComboManager calls UpdateText.
		ComboManager.Instance.OnScoreChanged += UpdateText;
	}	
	
	// set the score bar text
	void UpdateText (int i_Data) {
		// show first star
		if (i_Data < GameBoardManager.Instance.CurrentLevelInfo.m_1Star) {
			// Each star band fills 1/3.6 (about 0.278) of the bar, starting at 0.025, 0.363 and
			// 0.696, which leaves small gaps between bands. For example, with a first threshold of
			// 1000, a score of 500 gives 0.025 + 0.5/3.6 ≈ 0.164.
			m_StarMeter.Value = 0.025f + ((float)i_Data/(float)GameBoardManager.Instance.CurrentLevelInfo.m_1Star)/3.6f;
		}
		// came after first star slider value
		else if (i_Data < GameBoardManager.Instance.CurrentLevelInfo.m_2Star) {
			m_StarMeter.Value = 0.363f + ((float)(i_Data-GameBoardManager.Instance.CurrentLevelInfo.m_1Star)/ (float)(GameBoardManager.Instance.CurrentLevelInfo.m_2Star - GameBoardManager.Instance.CurrentLevelInfo.m_1Star))/3.6f;
		}
		// came after second star alue
		else if (i_Data < GameBoardManager.Instance.CurrentLevelInfo.m_3Star) {
			m_StarMeter.Value = 0.696f + ((float)(i_Data-GameBoardManager.Instance.CurrentLevelInfo.m_2Star)/ (float)(GameBoardManager.Instance.CurrentLevelInfo.m_3Star - GameBoardManager.Instance.CurrentLevelInfo.m_2Star))/3.6f;
		}
		else {
			// At or above the third threshold the bar is shown full.
			m_StarMeter.Value = 1;	
		}
	}
	
	/// <summary>
	/// Level 3 plays the "…Lv1" clip with the first text and level 4 the "…Lv2" clip with the
	/// second; any other value gets "…Lv3". The coroutine waits for the clip's length before
	/// stopping the animation.
	/// </summary>
	IEnumerator ChainReaction( int i_Level ) {
		string animId = string.Empty;
		switch( i_Level ) {
		case 3:
			animId = m_ChainReactionLvId + 1;
			m_ChainReactionTxt.Text = m_Lv1Text;
			break;
		case 4:
			animId = m_ChainReactionLvId + 2;
			m_ChainReactionTxt.Text = m_Lv2Text;
			break;
		default:
			animId = m_ChainReactionLvId + 3;
			m_ChainReactionTxt.Text = m_Lv3Text;
			break;
		}

		m_ChainReactionFX.Play( animId );
		
		yield return new WaitForSeconds( m_ChainReactionFX.GetClip(animId).length );
		
		m_ChainReactionFX.Stop();
	}
	
	public void ShowChainReaction( int i_Level ) {
		StartCoroutine( ChainReaction( i_Level ));
	}
	
	public void ShowPowerDrain() {
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_powerdrain);
		m_PowerDrainFX.Play(m_PowerDrainAnimId);
	}
	
	public void ShowPowerMeter(int i_PowerMeter) {
		m_PowerMeter.Text = "Power Meter: " + i_PowerMeter;
	}

	// Display
	public void Display(bool i_Display)	{
		// Only the pause button is shown or hidden; the retry button is left alone.
		m_ButtonPause.gameObject.SetActive(i_Display);
	}
	
	public void DisplayTotalScore() {
		UpdateScore();
	}
	
	public void UpdateScore() {

	}
	
	// Unity Monobehaviour
	public void Update() {

	}
	
	public void EnablePause(bool i_Enable) {
		m_ButtonPause.controlIsEnabled = i_Enable;	
	}
	
	public void EnableRetry(bool i_Enable) {
		m_ButtonRetry.controlIsEnabled = i_Enable;	
	}
	
	public void EnableButtons(bool i_Enable) {
		m_ButtonPause.controlIsEnabled = i_Enable;	
		m_ButtonRetry.controlIsEnabled = i_Enable;	
	}
}
