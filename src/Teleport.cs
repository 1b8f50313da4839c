/*
 * Teleport card: activating it runs the base activation, starts the board's one-shot Teleport
 * action, plays the activation sound and shows localized text.
 */
using UnityEngine;

public class Teleport : BaseCard 
{

	public override void Activate () 
	{
		base.Activate ();

		GameBoardManager.Instance.PlayOneShotAction(CardManager.Card.Teleport);

		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_Pcard_active);

		CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_Teleport1"));
	}

}
