/*
 * Sets up one entry of the level select: its number, its earned stars, and whether it is locked,
 * newly unlocked or playable. Init must run first, since it sets the label that BtnLevel_OnClick
 * later parses to choose which level info popup to open.
 */
using UnityEngine;
using System.Collections;
////////////////////////////////////////////////////////////////////////////////
///  Level button
////////////////////////////////////////////////////////////////////////////////
public class LevelButton : MonoBehaviour
{
	public StyleSheet m_Stylesheet;
	/////////////////////////////////////////////
	/// Visual Parameters
	public PackedSprite[] m_Stars;
	public SpriteText m_LevelID;
	public UIButton m_LevelBtn;
	public Animation m_AnimLevel;
	public GameObject m_Level00;
	public GameObject m_Star01;
	public GameObject m_AnimLevelUnlock;

	[HideInInspector]
	public int m_LevelNum;

	public void Init(int i_Level,Camera i_Camera)
	{
		m_Stylesheet.SetCameraRecursivly(i_Camera);
		m_LevelNum = i_Level;
		m_LevelID.Text = i_Level.ToString();

		// Turn on the stars
		int iStars = CurrentUserManager.Instance.GetLevelStars(i_Level-1);// get the stars we've got
		for (int j = 0; j < iStars; ++j)
		{
			m_Stars[j].PlayAnim("ON");
		}

		// set the level
		if (CurrentUserManager.Instance.UnlockLevelFX && i_Level ==  CurrentUserManager.Instance.HighestSuccessedLevel + 2)
		{
			m_Star01.SetActive(false);
			m_AnimLevelUnlock.SetActive(true);
			m_LevelBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			CurrentUserManager.Instance.UnlockLevelFX = false;
			// The button is re-enabled after the 2.5 second delay in ChangeState.
			StartCoroutine("ChangeState");

		}
		else if (i_Level > CurrentUserManager.Instance.HighestSuccessedLevel + 2)
		{
			m_Star01.SetActive(false);
			// Locked levels hide their number as well as being disabled.
			m_LevelID.gameObject.SetActive(false);
			m_LevelBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	private IEnumerator ChangeState()
	{
		yield return new WaitForSeconds(2.5f);
		m_LevelBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}

	public void BtnLevel_OnClick()
	{
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_clic);
		m_AnimLevel.Stop();
		m_AnimLevel.Play();

		// The level comes from the label text, so it depends on Init having written the number
		// there.
		int level = int.Parse(m_LevelID.Text);
		PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.LevelInfoPopup, 3, false, null);
		// The cast gives null unless ShowPopup made a LevelInfoPopup the current popup, and Init
		// would then fail.
		LevelInfoPopup currentpopup = PopupManager.Instance.m_CurrentPopup as LevelInfoPopup;
		currentpopup.Init(level);
	}
}
