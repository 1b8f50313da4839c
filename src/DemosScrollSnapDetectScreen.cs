using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// List of use panel are store in the UIScrollList
/// After execute use demo, select the "Snap slides" button to see what uiscrolllist can do.
/// </summary>
public class DemosScrollSnapDetectScreen : UIScreen 
{
	public GameObject m_Panel= null;
	/// <summary>
	/// Etablish the UIScrollList
	/// </summary>
	public UIScrollList m_ScrollList = null;
	public SpriteText m_SnapItemText = null;
	#region methods
	protected override void OnDestroy ()
	{
		// Unsubscribe first, while m_ScrollList is still set, so the list stops calling OnSnapItem
		// on a destroyed screen.
		m_ScrollList.RemoveItemSnappedDelegate(OnSnapItem);
		m_ScrollList = null;
		m_Panel = null;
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
		for (int i = 0; i < 10; i++)
		{
			yield return 0; //this is to ensure the sprites get initialized fully
			GameObject _panel = (GameObject)Instantiate(m_Panel);
			Demo_Panel_Simple _panelScript = _panel.GetComponent<Demo_Panel_Simple>();
			_panelScript.Init("Panel " + i, mCamera);
			m_ScrollList.AddItem(_panel);
		}
		m_ScrollList.SetSelectedItem(0);
		m_ScrollList.ScrollToItem(0, 0.0f);
		
		
		// Subscribed only after all ten items exist and the list sits on item 0, so OnSnapItem
		// never sees a partly built list.
		m_ScrollList.AddItemSnappedDelegate(OnSnapItem);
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

	public void OnSnapItem (IUIListObject _obj)
	{
		// Every item must carry Demo_Panel_Simple; all are built from m_Panel.
		Demo_Panel_Simple simple = _obj.gameObject.GetComponent<Demo_Panel_Simple>();
		m_SnapItemText.Text = simple.TextName;
	}
	#endregion
}
