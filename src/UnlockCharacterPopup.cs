using UnityEngine;

/// <summary>
/// Shown over the result popup when a level win unlocks an avatar; its button closes it.
/// </summary>
public class UnlockCharacterPopup : OneButtonPopup
{
	public SpriteText m_AvatarName = null;
	public PackedSprite m_AvatarImage = null;

	#region methods
	protected override void OnDestroy()
	{
		m_AvatarName = null;
		m_AvatarImage = null;
		base.OnDestroy();
	}

	public void Init(CardManager.Avatar i_Avatar)
	{
		m_AvatarName.Text = i_Avatar.ToString();
		m_AvatarImage.PlayAnim(i_Avatar.ToString());
	}
	#endregion
}
