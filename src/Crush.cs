/*
 * Selecting this card requests the Crush one-shot board action, plays the activation sound and
 * shows its caption.
 */
using UnityEngine;

public class Crush : BaseCard 
{
	public override void Activate()
    {
		base.Activate();
		GameBoardManager.Instance.PlayOneShotAction(CardManager.Card.Crush);
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_Pcard_active);
		CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_Crush"));
	}
}
