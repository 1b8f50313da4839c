/*
 * Selecting this card triggers every board boost through ActivateAllBoost, plays the activation
 * sound and shows its caption.
 */
using UnityEngine;

public class QuakeStomp : BaseCard 
{
	public override void Activate()
    {
		base.Activate();
		GameBoardManager.Instance.ActivateAllBoost();
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_Pcard_active);
		CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_QuakeStomp"));
	}
}
