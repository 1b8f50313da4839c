using UnityEngine;

/// <summary>
/// In-game tutorials: each one is shown once, as a help popup (see HelpManager). It lives on the persistent ApplicationLauncher object.
/// </summary>
public class TutorialManager : BaseManager
{
	public enum TYPE
	{
		TutoMatch,
		TutoHack,
		TutoMove,
		TutoPower,
		TutoSpecial,
		TutoSensei1,
		TutoSensei2,
		TutoSensei3,
		TutoWarriors,
		TutoEncryption2,
		TutoEncryption3,
		TutoFireflies,
		TutoTime,
	}

	private static TutorialManager m_Instance;
	public static TutorialManager Instance
	{
		get { return m_Instance; }
	}

	#region methods
	protected override void Awake()
	{
		m_Instance = this;
	}

	public void ShowTutorial(TYPE i_Type)
	{
		HelpManager.Instance.ShowHelpOnce(i_Type.ToString(), null);
	}
	#endregion
}
