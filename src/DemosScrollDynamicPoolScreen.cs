using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 
/// List of use panel are store in the UIScrollList
/// After execute use demo, select the "Snap slides" button to see what uiscrolllist can do.
/// </summary>
public class DemosScrollDynamicPoolScreen : UIScreen {

	/// <summary>
	/// Etablish the UIScrollList
	/// </summary>
	public UIScrollList m_ScrollList = null;
	public GameObject m_Panel = null;
	private List<InfoPanel> m_InfosPanel;
	#region Variables


	public class InfoPanel
	{
		public int m_Index;
		public string m_NamePanel = string.Empty;
		
		public InfoPanel(int i_Index, string i_namePanel)
		{
			m_Index = i_Index;
			m_NamePanel = i_namePanel;
		}
	}
	
	#endregion
	
	#region methods
	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}
	
	protected override void Awake ()
	{
		base.Awake();

		m_InfosPanel = new List<InfoPanel>();
		
		for (int i = 0; i < 50; i++)
		{
			m_InfosPanel.Add(new InfoPanel(i, "Panel " + i));
		}
	}
	
	protected override void Start ()
	{
		base.Start();
		
		HelpManager.Instance.ShowTuto(HelpManager.HelpType.Dynamic, null);
		
		// The pool of 20 must exist before SetupScroll, since AddPanelDynamic draws from it by the
		// prefab name.
		PoolManager.Instance.AddPrefabToPool("Panels", m_Panel.name, null, 20);
		
		// With the 50 entries built in Awake this passes 0, 10 and 49; the 10 is capped to Count
		// for shorter lists.
		m_ScrollList.SetupScroll(0, m_InfosPanel.Count > 10 ? 10 : m_InfosPanel.Count, m_InfosPanel.Count - 1, AddPanelDynamic, 0f);
	}
	
	/// <summary>
	/// Builder for the scroll list: takes a pooled panel and labels it. Returns null if the entry
	/// is null or the pooled object lacks Demo_Panel_Simple.
	/// </summary>
	private GameObject AddPanelDynamic(int i_Index)
	{
		if (m_InfosPanel[i_Index] != null)
		{
			GameObject gameObjPanel = PoolManager.Instance.GetObjectForType(m_Panel.name, false);
			Demo_Panel_Simple simplePanelDyn = gameObjPanel.GetComponent<Demo_Panel_Simple>();
			
			if (simplePanelDyn != null)
			{
				simplePanelDyn.Init(m_InfosPanel[i_Index].m_NamePanel, mCamera);
				
				return gameObjPanel;
			}
		}
		return null;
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
