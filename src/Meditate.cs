/*
 * Selecting this card refills the board's time or moves and reports the action done at once. The
 * caption uses the moves text in MoveLimit mode and the time text in any other mode.
 */
using UnityEngine;

public class Meditate : BaseCard 
{
	

	public override void Activate()
    {
		base.Activate();
		GameBoardManager.Instance.RefillTimeOrMoves();
		GameBoardManager.Instance.OneShotActionDone();
		
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_meditate);
		if( GameBoardManager.Instance.GetGameMode == GameBoardManager.GameMode.MoveLimit)
        {
			CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_Meditate"));
		}
        else
        {
			CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_MeditateTime"));
		}
	}
}
