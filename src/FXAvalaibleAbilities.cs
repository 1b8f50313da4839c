using UnityEngine;

/// <summary>
/// Glow of a power card: plays the animation of the card's state (selected, deselected, acquired, used).
/// </summary>
public class FXAvalaibleAbilities : MonoBehaviour
{
	public static string m_SELECTED = "Selected";
	public static string m_DESELECTED = "Deselected";
	public static string m_ACQUIRED = "Acquired";
	public static string m_USED = "Used";

	public PackedSprite m_PackedSprite;

	#region methods
	public void PlayAnim(string i_Name)
	{
		m_PackedSprite.PlayAnim(i_Name);
	}
	#endregion
}
