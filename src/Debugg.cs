/*
 * Selecting this card acts at once instead of requesting a one-shot action. It adds a combo,
 * queues every firefly index for removal, turns off no-match move reversal and reports the action
 * done.
 */
using UnityEngine;

public class Debugg : BaseCard 
{
	public override void Activate()
    {
		base.Activate();
		
		ComboManager.Instance.AddCombo();
		for (int i = 0; i < GameBoardManager.Instance.LevelLength; i++) {
			if(GameBoardManager.Instance.GetFirefly(i))
            {
				GameBoardManager.Instance.m_PiecesToRemove.Add(i);
			}
		}
		GameBoardManager.Instance.m_ReverseMoveIfNoMatch = false;
		GameBoardManager.Instance.m_NonActionCardWasUsed = true;

		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_Pcard_active);
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_debugg);
		CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_Debugg"));
		GameBoardManager.Instance.OneShotActionDone();
	}
}
