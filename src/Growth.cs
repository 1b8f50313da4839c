/*
 * Selecting this card requests the Growth one-shot board action, plays the growth sound instead of
 * the generic one, and shows its caption.
 */
using UnityEngine;

public class Growth : BaseCard 
{
	public override void Activate()
    {
		base.Activate();
		GameBoardManager.Instance.PlayOneShotAction(CardManager.Card.Growth);
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_growth);
		CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_Growth"));
	}
}
