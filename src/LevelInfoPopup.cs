using UnityEngine;

/// <summary>
/// Level info from the world map: level number, stars, best score; Play starts the level, Close hides it.
/// </summary>
public class LevelInfoPopup : BasePopup
{
	public SpriteText m_LevelID = null;
	public SpriteText m_BestScore = null;
	public PackedSprite[] m_Stars = null;
	public UIButton m_Button_Play = null;
	public UIButton m_Button_Close = null;

	private int m_Level;

	#region methods
	protected override void OnDestroy()
	{
		m_LevelID = null;
		m_BestScore = null;
		m_Stars = null;
		m_Button_Play = null;
		m_Button_Close = null;
		base.OnDestroy();
	}

	public void Init(int i_Level)
	{
		m_Level = i_Level;
		m_LevelID.Text = i_Level.ToString();
		int l_Stars = CurrentUserManager.Instance.GetLevelStars(i_Level - 1);
		for (int i = 0; i < m_Stars.Length; i++)
		{
			m_Stars[i].PlayAnim(i < l_Stars ? "ON" : "OFF");
		}
		m_BestScore.Text = Mathf.Max(0, CurrentUserManager.Instance.GetLevelScore(i_Level - 1)).ToString("N0");
	}

	public void Button_Play_OnClick()
	{
		PlayButtonSfx();
		HidePopup();
		CurrentUserManager.Instance.SetLevelToPlay(m_Level - 1);
		ApplicationManager.Instance.LoadLevel("GameBoard");
	}

	public void Button_Close_OnClick()
	{
		PlayButtonSfx();
		HidePopup();
	}
	#endregion
}
