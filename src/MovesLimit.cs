/*
 * Drives the in-game counter, which shows either moves left or time left in the same two
 * SpriteTexts. It follows GameBoardManager's OnMoveChanged and OnTimeChanged events. Each update
 * compares the new value with the one on screen to play a gain effect, starts or resets the
 * low-value warning at 9 or less, and for time plays a tick once per second.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
///  Moves left text
////////////////////////////////////////////////////////////////////////////////
public class MovesLimit : MonoBehaviour
{
	public const string m_AnimGainMoveId = "fxGainMove&Time";
	public const string m_AnimMoveLeftId = "animMoveLeft";
	public const string m_AnimMoveLeftResetId = "animMoveLeft_Reset";

	private SpriteText m_Text;
	public SpriteText m_MoveText;
	public Animation m_MoveLeftFX;
	public Animation m_MoveFX;
	public SpriteText m_MoveTxt;
	public Animation m_TimeFX;
	public SpriteText m_TimeTxt;

	/// <summary>
	/// Last second that played the tick sound. Start sets it to int.MaxValue so the first low value
	/// always ticks.
	/// </summary>
	private int m_PreviousTime;

	void Awake()
	{
		m_Text = GetComponent<SpriteText>();
	}

	void OnDestroy()
	{
		if (GameBoardManager.Instance != null)
		{
			GameBoardManager.Instance.OnMoveChanged -= UpdateMoveLimit;
			GameBoardManager.Instance.OnTimeChanged -= UpdateText;
		}
	}

	void Start()
	{
		GameBoardManager.Instance.OnMoveChanged += UpdateMoveLimit;
		GameBoardManager.Instance.OnTimeChanged += UpdateText;
		m_PreviousTime = int.MaxValue;
	}

	void UpdateMoveLimit(int i_Moves)
	{
        // The previous value is read back from the screen. For example, 5 shown and 8 received
        // gives "+3"; a shown 0 never counts as a gain.
        int tempMoves = int.Parse(m_MoveText.Text);
        if(i_Moves > tempMoves && tempMoves != 0)
        {
			m_MoveTxt.Text = "+" + (i_Moves-tempMoves);
			m_MoveFX.Play(m_AnimGainMoveId);
        }
		//show and hide the "last chance" text
		if (i_Moves <= 9 && !m_MoveLeftFX.IsPlaying(m_AnimMoveLeftId))
		{
			m_MoveLeftFX.Play(m_AnimMoveLeftId);
			GameBoardManager.Instance.m_Avatar.PlayAnimSad();
        }
		else if(i_Moves > 9 && m_MoveLeftFX.isPlaying)
		{
			m_MoveLeftFX.Play(m_AnimMoveLeftResetId);
		}

		m_Text.Text = LocalizationManager.Instance.GetString("id_InGame_Moves");
        m_MoveText.Text = i_Moves.ToString("N0");
	}

	void UpdateText(int i_Time)
	{ 
		// The gain is measured against the number currently shown in m_MoveText, and its "+n" goes
		// to the time effect.
		int tempTime = int.Parse(m_MoveText.Text);
		if(i_Time > tempTime && tempTime != 0)
        {
			m_TimeTxt.Text = "+"+(i_Time-tempTime);
			m_TimeFX.Play(m_AnimGainMoveId);
		}

		//show and hide the "last chance" text
		if (i_Time <= 9 && !m_MoveLeftFX.IsPlaying(m_AnimMoveLeftId)
		    && i_Time != 0)
		{
			m_MoveLeftFX.Play(m_AnimMoveLeftId);
			GameBoardManager.Instance.m_Avatar.PlayAnimSad();
        }
		else if(i_Time > 9 && m_MoveLeftFX.isPlaying)
		{
			m_MoveLeftFX.Play(m_AnimMoveLeftResetId);
		}
		//clock tick 
		if (i_Time <= 9 && i_Time != m_PreviousTime
		    && i_Time != 0)
		{
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_timer01);
			m_PreviousTime = i_Time;
		}

		m_Text.Text = LocalizationManager.Instance.GetString("id_InGame_Time");
        // Always two digits, so 7 shows as "07".
        m_MoveText.Text = i_Time.ToString("00");
    }

	private void RemoveText()
	{
		m_Text.Text = string.Empty;
		m_MoveText.Text = string.Empty;
	}
}
