/*
 * Base behaviour for a HUD power card. It fills an energy meter, lets the player select the card
 * once the meter is full, and resets after the card's effect is spent. CardManager drives it:
 * InitCard assigns the slot, AddEnergy fills the meter, OnClick selects or deselects the card
 * during grid input, and Activate hands the card to CardManager.CardUsed. Subclasses extend
 * Activate to start their effect, and CardManager.ActionCompleted later calls CardWasUsed to empty
 * the meter and clear the flags.
 */
using Fabric;
using UnityEngine;

public class BaseCard : MonoBehaviour 
{
    public UIProgressBar m_ProgressBar;
	public int m_EnergyCost = 0;
	public string m_Description;
	public FXAvalaibleAbilities m_FXAvailableAbilites;

    [HideInInspector]
	public int m_CurrentEnergy = 0;
    [HideInInspector]
    public bool m_CardIsActivated = false;
    /// <summary>
    /// Slot number 1 to 3, set by InitCard; DeActivateOtherCard uses it to choose which other slots
    /// to deselect.
    /// </summary>
    [HideInInspector]
    public int m_CurrentSlot;
    /// <summary>
    /// Lets the ready sound and ACQUIRED animation play once per fill; only Start and CardWasUsed
    /// clear it, and RemoveAllEnergy leaves it set.
    /// </summary>
    [HideInInspector]
	public bool m_ReachedFull = false;

	#region methods

	protected virtual void Start()
    {
		m_CardIsActivated = false;
		m_ReachedFull = false;
		m_CurrentEnergy = 0;
	}
	
	protected virtual void Update()
    {

	}

	public virtual void Activate()
    {
        CardManager.Instance.CardUsed(this);
        m_CardIsActivated = true;
		m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_SELECTED);
	}

    /// <summary>
    /// Clicks do nothing unless the board is in GridInput. In that state a full card toggles: an
    /// unselected one deselects the other slots first and then runs Activate, and a selected one is
    /// deselected.
    /// </summary>
    public virtual void OnClick()
    {       
        m_ProgressBar.SetColor(new Color(1,1,1));
        if (GameBoardManager.Instance.CurrentState == GameBoardManager.States.GridInput)
        {
            if(!m_CardIsActivated) 
            {
                if (m_CurrentEnergy >= m_EnergyCost)
                {
                    CardManager.Instance.DeActivateOtherCard(m_CurrentSlot);
                    Activate();
                }
            }
            else 
            {
                if (m_CurrentEnergy >= m_EnergyCost)
                {
                    UnActivateCard();
                }
            }
        }
    }
    
    public void OnPress()
    {
        m_ProgressBar.SetColor(new Color(1f,0.7f,0.7f));
    }
    public void OnRelease()
    {
        m_ProgressBar.SetColor(new Color(1,1,1));
    }
    
    /// <summary>
    /// Selection needs a full meter, so deselecting sets the bar back to 1 and cancels the pending
    /// board action.
    /// </summary>
    public virtual void UnActivateCard()
    {
        if (m_CardIsActivated)
        {
            m_CardIsActivated = false;
            m_ProgressBar.Value = 1;
            GameBoardManager.Instance.CancelAction();
            m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_DESELECTED);
        }
    }
    
	public virtual void InitCard(int i_Slot)
    {
        m_CurrentSlot = i_Slot;
		m_CurrentEnergy = 0;
	}
	
	/// <summary>
	/// Clamps energy at the cost. With a cost of 10 and 7 stored, adding 5 gives 12, which is
	/// stored as 10 with the bar at 1. Adding 3 to 1 gives 4 and a bar of 0.4.
	/// </summary>
	public virtual void AddEnergy(int i_EnergyToAdd)
    {
        m_CurrentEnergy += i_EnergyToAdd;
		if(m_CurrentEnergy >= m_EnergyCost)
        {
			m_CurrentEnergy = m_EnergyCost;
			m_ProgressBar.Value = 1;
			
			if(!m_ReachedFull)
            {
				FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_power_ready);
				m_ReachedFull = true;
				m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_ACQUIRED);
				m_CardIsActivated = false;
			}
		} 
        else
        {
			m_ProgressBar.Value = (float)m_CurrentEnergy / (float)m_EnergyCost;
		}
	}
	
	public void StopFx()
    {
		m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_USED);
		m_FXAvailableAbilites.gameObject.SetActive(false);
	}
	
	public virtual void RemoveAllEnergy()
    {
		m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_USED);
		m_CurrentEnergy = 0;
		m_ProgressBar.Value = 0f;
		m_ProgressBar.gameObject.SetActive(true);
	}
	
	public virtual void CardWasUsed()
    {
        ComboManager.Instance.AddCombo();
        QuantityBasedStruct l_PowerUsed = new QuantityBasedStruct(AchievementConfig.ITEM.POWER_USED, 1, 0);
        AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED,
                                            AchievementConfig.GROUP.TEST,
                                            l_PowerUsed);
        
		m_CurrentEnergy = 0;
		m_ProgressBar.Value = 0f;
		m_ProgressBar.gameObject.SetActive(true);
		m_FXAvailableAbilites.PlayAnim(FXAvalaibleAbilities.m_USED);

		m_ReachedFull = false;
		m_CardIsActivated = false;

        GameBoardManager.Instance.m_GameplayCamera.GetComponent<CameraShake>().Shake();
	}
	
	#endregion
}
