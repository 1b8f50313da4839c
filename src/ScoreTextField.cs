/*
 * Shows the score from ComboManager's OnScoreChanged with digit grouping, and replays an animation
 * and a tally sound on every change.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
///  Score Field
////////////////////////////////////////////////////////////////////////////////
public class ScoreTextField : MonoBehaviourDravatro
{
	public SpriteText m_Text;
	public Animation m_Anim;

	void OnDestroy()
	{
		if (GameBoardManager.Instance != null)
		{
			ComboManager.Instance.OnScoreChanged -= UpdateText;
		}
	}

	void Start()
    {
		ComboManager.Instance.OnScoreChanged += UpdateText;
	}

	void UpdateText(int i_Data)
	{
		// N0 groups digits by the current culture, for example 12500 as "12,500".
		m_Text.Text = i_Data.ToString("N0");
		// Stopping first makes Play start again from the beginning, even if the previous run has
		// not finished.
		m_Anim.Stop();
		m_Anim.Play();
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_score_tally);

	}
}
