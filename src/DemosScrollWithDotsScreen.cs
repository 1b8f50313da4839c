using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// List of use panel are store in the UIScrollList
/// After execute use demo, select the "Snap slides" button to see what uiscrolllist can do.
/// </summary>
public class DemosScrollWithDotsScreen : UIScreen 
{
	public GameObject m_Panel= null;
	/// <summary>
	/// Etablish the UIScrollList
	/// </summary>
	public UIScrollListWithDots m_ScrollList = null;

	public PackedSprite[] m_Dots = null;

	#region methods
	protected override void OnDestroy ()
	{
		m_ScrollList = null;
		m_Dots = null;
		base.OnDestroy();
	}

	protected override void Awake ()
	{
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start();
		StartCoroutine("InitScrollList");
	}

	IEnumerator InitScrollList ()
	{
		// m_Dots must be assigned, since foreach over a null array throws. Dots are registered
		// before any item is added.
		foreach(PackedSprite _ps in m_Dots) {
			m_ScrollList.AddDot(_ps);
		}
		
		for (int i = 0; i < 5; i++)
		{
			yield return 0; //this is to ensure the sprites get initialized fully
			GameObject _panel = (GameObject)Instantiate(m_Panel);
			Demo_Panel_Simple _panelScript = _panel.GetComponent<Demo_Panel_Simple>();
			_panelScript.Init("Panel " + i, mCamera);
			m_ScrollList.AddItem(_panel);
		}
		// Once all five panels exist, select the first and jump to it with zero duration.
		m_ScrollList.SetSelectedItem(0);
		m_ScrollList.ScrollToItem(0, 0.0f);
	}

	/// <summary>
	/// button event call by SM with MessageTarget comp.
	/// this 'button' return to main demo test page.
	/// </summary>
	public void Button_Back_OnClick()
	{
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.DemosScreen);
		PlayButtonSfx();
	}

	#endregion
}
