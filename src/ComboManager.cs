/*
 * Tracks the match score and the current combo chain during play and turns them into rewards.
 * AddCombo advances the chain, which stops at m_MaxCombo, while a separate uncapped counter drives
 * the 5- and 8-in-a-row achievements. AddScore multiplies the base score for a match type by the
 * current combo, spawns a floating score, raises OnScoreChanged and awards stars against the level
 * thresholds. ResetCombo ends a chain, and GiveEnergyBasedOnCombo turns the chain length into
 * power. Other classes reach this component through Instance, which Awake sets.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour 
{
	/// <summary>
	/// Ceiling for m_CurrentCombo, so it also caps the score multiplier.
	/// </summary>
	public int m_MaxCombo = 5;

	public int m_ScoreMatch3 = 150;
	public int m_ScoreMatch4 = 300;
	public int m_ScoreMatch5 = 600;
	public int	m_ScorePieceDestroyed = 50;	//Wood cube

	public int m_CurrentCombo = 0;
	/// <summary>
	/// Keeps counting past the cap, so the 8-in-a-row achievement can fire even though
	/// m_CurrentCombo stops at m_MaxCombo (5 by default).
	/// </summary>
	private int m_RealComboWithoutMax = 0;
	
	private static ComboManager m_Instance;

	#region score

	private int m_Score = 0;

	void Awake()
	{
		m_Instance = this;
	}

	public static ComboManager Instance
	{
		get { return m_Instance; }
	}
	
	public event System.Action<int> OnScoreChanged;
	
	/// <summary>
	/// The setter notifies listeners. AddScore and SetDefaultScore change m_Score directly and
	/// raise the event themselves.
	/// </summary>
	public int CurrentScore
	{
		get { return m_Score; }
		set	
		{
			m_Score = value;
			if (OnScoreChanged != null)
				OnScoreChanged(m_Score);
		}
	}
	
	#endregion score
	#region combo
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Example with m_MaxCombo at 5: the sixth call leaves m_CurrentCombo at 5 while the uncapped
	/// count reaches 6, and the eighth call reports the 8-in-a-row achievement. The equality checks
	/// fire once per chain because ResetCombo zeroes the count.
	/// </summary>
	public void AddCombo()
	{
		m_CurrentCombo++;
		m_RealComboWithoutMax++;

		if(m_CurrentCombo > m_MaxCombo)
		{
			m_CurrentCombo = m_MaxCombo;
		}

		if(m_CurrentCombo >= 4)
		{
			GameBoardManager.Instance.m_Avatar.PlayAnimChainReaction();
		}

		if(m_RealComboWithoutMax == 5)
		{
			QuantityBasedStruct l_Struct = new QuantityBasedStruct(AchievementConfig.ITEM.MATCHES_5_IN_A_ROW,1000,0);
			AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, l_Struct);
		}
		if(m_RealComboWithoutMax == 8)
		{
			QuantityBasedStruct l_Struct = new QuantityBasedStruct(AchievementConfig.ITEM.MATCHES_8_IN_A_ROW,1000,0);
			AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, l_Struct);
		}
	}
	
	public void ResetCombo()
	{
		// The chain-reaction banner appears only for chains of three or more, and it has to be
		// shown before the counter is cleared.
		if(m_CurrentCombo >= 3)
		{
			HUDManager.Instance.ShowChainReaction(m_CurrentCombo);
		}

		m_RealComboWithoutMax = 0;
		m_CurrentCombo = 0;
	}

	/// <summary>
	/// PlayComboSFX runs first, using the combo as it stands. The score gained is base times combo:
	/// a Four match at combo 3 adds 300 × 3 = 900, while at combo 0 it adds nothing. i_Tile sets
	/// where the floating score appears and its colour.
	/// </summary>
	public void AddScore(GridMatcher.MatchType i_Type, int i_Tile)
	{
		PlayComboSFX();

		int l_Score=0;

		switch(i_Type)
		{
		case GridMatcher.MatchType.Five:
		case GridMatcher.MatchType.LShaped:
		case GridMatcher.MatchType.FiveV:
		case GridMatcher.MatchType.TShaped:
			l_Score = Instance.m_ScoreMatch5;
			break;
		case GridMatcher.MatchType.Four:
			l_Score = Instance.m_ScoreMatch4;
			break;
		case GridMatcher.MatchType.Three:
			l_Score = Instance.m_ScoreMatch3;
			break;
		case GridMatcher.MatchType.None:
			l_Score = Instance.m_ScorePieceDestroyed;
			break;
		}

		m_Score += l_Score * m_CurrentCombo;

		FXManager.Instance.ShowMatchCompletedScore(GameBoardManager.Instance.GetTilePosition(i_Tile,GameBoardManager.ZFXPosition),GameBoardManager.Instance.GetTileColor(i_Tile),l_Score*m_CurrentCombo);

		if(OnScoreChanged != null)
			OnScoreChanged(m_Score);


		// Thresholds are strict and checked in rising order, each guarded by the current star
		// count, so one large gain can call AddStar more than once.
		if(m_Score > GameBoardManager.Instance.CurrentLevelInfo.m_1Star && GameBoardManager.Instance.CurrentStars < 1)
		{
			GameBoardManager.Instance.AddStar();
		}

		if(m_Score > GameBoardManager.Instance.CurrentLevelInfo.m_2Star && GameBoardManager.Instance.CurrentStars < 2)
		{
			GameBoardManager.Instance.AddStar();
		}

		if(m_Score > GameBoardManager.Instance.CurrentLevelInfo.m_3Star && GameBoardManager.Instance.CurrentStars < 3)
		{
			GameBoardManager.Instance.AddStar();
		}
	}


	private void PlayComboSFX()
	{
		// Combo levels outside 1 to 5 play no sound.
		switch(m_CurrentCombo)
		{
		case 1:
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.cr_tz_level01);
			break;
		case 2:
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.cr_tz_level02);
			break;
		case 3:
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.cr_tz_level03);
			break;
		case 4:
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.cr_tz_level04);
			break;
		case 5:
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.cr_tz_level05);
			break;
		}
	}

	public void GiveEnergyBasedOnCombo()
	{
		// Chains of 0 or 1 give no power. Each level from 2 to 5 adds its own PowerMeter amount.
		switch(m_CurrentCombo)
		{
		case 2:
			GameBoardManager.Instance.AddPower(PowerMeter.m_ComboLevel2);
			break;
		case 3:
			GameBoardManager.Instance.AddPower(PowerMeter.m_ComboLevel3);
			break;
		case 4:
			GameBoardManager.Instance.AddPower(PowerMeter.m_ComboLevel4);
			break;
		case 5:
			GameBoardManager.Instance.AddPower(PowerMeter.m_ComboLevel5);
			break;
		}
	}

	/// <summary>
	/// Zeroes the score and the combo, then notifies listeners so the display resets too.
	/// </summary>
	public void SetDefaultScore()
	{
		m_CurrentCombo = 0;
		m_Score = 0;

		if(OnScoreChanged != null)
			OnScoreChanged(m_Score);
	}

	#endregion combo
}
