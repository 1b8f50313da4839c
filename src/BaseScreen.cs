using UnityEngine;

/// <summary>
/// Base of every screen loaded by the ApplicationManager (Resources "Screens/<SCREEN>").
/// A screen is locked until the ApplicationManager unlocks it (transition done).
/// </summary>
public class BaseScreen : MonoBehaviour
{
	protected bool m_IsLocked = true;

	#region methods
	public virtual void UnlockScreen()
	{
		m_IsLocked = false;
	}
	#endregion
}
