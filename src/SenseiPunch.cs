/*
 * Card whose use is limited by a stored count, ProgressionManager's m_SenseiPunchInv, rather than
 * by charged energy, so every energy-related override just refreshes the count label and keeps the
 * progress bar full. Clicks work only while the board is in GridInput. With stock, a click
 * deactivates the other slots' cards and activates this one; without stock, it opens the purchase
 * popup; clicking an active card cancels it. CardWasUsed then uses one up, adds a combo step, logs
 * analytics and an achievement, updates the label and animation, and shakes the gameplay camera.
 * The label shows the count, or " ! " at zero or below.
 */
using UnityEngine;

public class SenseiPunch: BaseCard
{

	/// <summary>
	/// Label showing the remaining count.
	/// </summary>
	public SpriteText oSenseiInv;

	public override void Activate () 
	{
		base.Activate ();
		
		GameBoardManager.Instance.PlayOneShotAction(CardManager.Card.SenseiPunch);

		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_Pcard_active);
		CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_FirePunch"));
		// The bar stays full because availability depends on the count, not on energy.
		m_ProgressBar.Value = 1.0f;
	}

	/// <summary>
	/// The energy amount is ignored here. Only the label and the full bar are refreshed.
	/// </summary>
	public override void AddEnergy(int i_EnergyToAdd)
	{
		//if we have more than 0 cards we show
		if(ProgressionManager.Instance.m_SenseiPunchInv > 0)
		{
			oSenseiInv.Text = ProgressionManager.Instance.m_SenseiPunchInv.ToString();
		}
		else
		{
			//If none we display !
			oSenseiInv.Text = " ! ";
		}
		
		m_ProgressBar.Value = 1.0f;
	}

	public override void InitCard(int i_Slot)
	{
		m_CurrentSlot = i_Slot;

		//if we have more than 0 cards we show
		if(ProgressionManager.Instance.m_SenseiPunchInv > 0)
		{
			oSenseiInv.Text = ProgressionManager.Instance.m_SenseiPunchInv.ToString();
		}
		else
		{
			//If none we display !
			oSenseiInv.Text = " ! ";
		}
		
		// The acquired highlight is shown only when at least one is owned.
		if(ProgressionManager.Instance.m_SenseiPunchInv >= 1)
		{
			m_FXAvailableAbilites.gameObject.SetActive(true);
			m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_ACQUIRED);
		}
		
		m_ProgressBar.Value = 1.0f;
	}

	public override void RemoveAllEnergy()
	{
		//if we have more than 0 cards we show

		if(ProgressionManager.Instance.m_SenseiPunchInv > 0)
		{
			oSenseiInv.Text = ProgressionManager.Instance.m_SenseiPunchInv.ToString();
		}
		else
		{
			//If none we display !
			oSenseiInv.Text = " ! ";
		}
		
		if(ProgressionManager.Instance.m_SenseiPunchInv >= 1)
		{
			m_FXAvailableAbilites.gameObject.SetActive(true);
			m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_ACQUIRED);
		}

		m_ProgressBar.Value = 1.0f;
	}

	public override void OnClick()
	{
		m_ProgressBar.SetColor(new Color(1.0f,1.0f,1.0f));

		// Clicks outside GridInput are ignored entirely, label refresh included.
		if(GameBoardManager.Instance.CurrentState == GameBoardManager.States.GridInput)
		{
			if(!m_CardIsActivated)
			{
				if(ProgressionManager.Instance.m_SenseiPunchInv >= 1)
				{
					CardManager.Instance.DeActivateOtherCard(m_CurrentSlot);					
					Activate();
				}
				else
				{
					PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.BuySenseiPopup);
				}
			}
			else
			{
				// An active card is cancelled only when stock remains.
				if(ProgressionManager.Instance.m_SenseiPunchInv >= 1)
				{
					UnActivateCard();
				}
			}

			//if we have more than 0 cards we show
			if(ProgressionManager.Instance.m_SenseiPunchInv > 0)
			{
				oSenseiInv.Text = ProgressionManager.Instance.m_SenseiPunchInv.ToString();
			}
			else
			{
				//If none we display !
				oSenseiInv.Text = " ! ";
			}
		}
		
	}

	public override void UnActivateCard()
	{
		// Guarded so CancelAction runs only if the card was actually active.
		if (m_CardIsActivated)
		{
			m_CardIsActivated = false;
			GameBoardManager.Instance.CancelAction();

			m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_DESELECTED);
		}
	}

	public override void CardWasUsed()
	{
		// The TutoSensei3 tutorial is requested only from level 5 onward.
		if(GameBoardManager.Instance.m_CurrentLevel >= 5)
		{
			TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoSensei3);
		}

		// A punch counts as a combo step, which raises the score multiplier for the matches that
		// follow.
		ComboManager.Instance.AddCombo();

		//Flurry power 1 used
		FlurryManager.Instance.LogEvent(FlurryManager.Instance.sButton_Sensei);
		
		QuantityBasedStruct l_Struct = new QuantityBasedStruct(AchievementConfig.ITEM.POWER_USED,1,0);
		AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, l_Struct);

		//Decrement and display right number 
		ProgressionManager.Instance.m_SenseiPunchInv--;	
		
		// The count has just been decremented, so using the last one shows " ! " and plays the
		// USED animation.
		if(ProgressionManager.Instance.m_SenseiPunchInv > 0)
		{
			oSenseiInv.Text = ProgressionManager.Instance.m_SenseiPunchInv.ToString();
		}
		else
		{
			//If none we display !
			oSenseiInv.Text = " ! ";
		}
		
		
		if(ProgressionManager.Instance.m_SenseiPunchInv >= 1)
		{
			m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_DESELECTED);
		}
		else
		{
			m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_USED);

		}

		// Both flags are cleared so the card can be activated again on a later click.
		m_ReachedFull = false;
		m_CardIsActivated = false;

		GameBoardManager.Instance.m_CardMaster = true;

		// Shakes the camera through its CameraShake component, which must be attached to the
		// gameplay camera.
		Camera l_Camera = GameBoardManager.Instance.m_GameplayCamera;
		l_Camera.GetComponent<CameraShake>().Shake();
	}
}
