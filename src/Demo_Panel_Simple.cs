using UnityEngine;

/// <summary>
/// Panel of the scroll list demo screens: shows its name, sized for the screen's camera.
/// </summary>
public class Demo_Panel_Simple : MonoBehaviour
{
	public StyleSheet m_StyleSheet = null;
	public SpriteText m_Text = null;

	private string m_TextName = string.Empty;

	public string TextName
	{
		get { return m_TextName; }
	}

	#region methods
	public void Init(string i_Name, Camera i_Camera)
	{
		m_TextName = i_Name;
		m_Text.Text = i_Name;
		m_StyleSheet.SetCameraRecursivly(i_Camera);
	}
	#endregion
}
