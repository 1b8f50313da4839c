/*
 * Scene singleton that owns the three power-card slots and the avatar tables behind them. Awake
 * builds the avatar card lists and unlock levels, then selects Fox. SelectAvatar or EquipCard
 * record a card type per slot, and InitCardsForGame turns those types into instantiated prefabs.
 * During play it passes energy, FX and reset calls to all three slots, and it holds the card given
 * to CardUsed until ActionCompleted finishes it. A serialized cost table, rebuilt from the
 * prefabs, answers energy-cost lookups.
 */
using System;
using Fabric;
using System.Collections.Generic;
using UnityEngine;

public class CardManager : MonoBehaviour 
{ 
    /// <summary>
    /// Filled by UpdateEnergyCost and read by GetCardEnergyCost; each entry pairs a card type with
    /// its prefab's cost.
    /// </summary>
    [SerializeField] private List<CardEnergyCost> m_EnergyCost = null;
	private BaseCard m_CardSlot1;
	private BaseCard m_CardSlot2;
	private BaseCard m_CardSlot3;
	private Card m_CardType1;
	private Card m_CardType2;
	private Card m_CardType3;
	private BaseCard m_CardUsed;

	public event Action<string> OnCardActivated;
	
	/// <summary>
	/// UpdateEnergyCost walks only the values before Count, which are the ten from LevelUp to
	/// BatchDelete, so SenseiPunch and None stay out of the cost table.
	/// </summary>
	public enum Card
	{
		LevelUp, QuakeStomp, Teleport, Meditate, FirePunch, MonkeyStrike, Growth, Crush, Debugg, BatchDelete, Count, SenseiPunch, None
	}
	public enum Avatar
	{
		Lion, Fox, Monkey, Porcupine, Hawk
	}
	[Serializable]
	public class CardEnergyCost
	{
		public Card m_CardID;
		public int m_EnergyCost;
	}

    private Avatar m_SelectedAvatar;
    private Dictionary<Avatar, List<Card>> m_AvatarCards;
    /// <summary>
    /// Lowest level at which each avatar is available; IsAvatarAvailable compares against it, and
    /// UnlockCardAvatar can lower it to -1.
    /// </summary>
    private Dictionary<Avatar, int> m_AvatarUnlock;
    

    private static CardManager m_Instance;
    public static CardManager Instance
    {
        get { return m_Instance; } 
    }
    
    /// <summary>
    /// InitAvatarInfos must run before SelectAvatar, which reads its tables. The default Fox equips
    /// Teleport, Meditate and SenseiPunch.
    /// </summary>
    void Awake()
    {
        m_Instance = this;

        InitAvatarInfos();
        SelectAvatar(Avatar.Fox);
    }
    
    public BaseCard CardSlot1
    {
        get { return m_CardSlot1; }
    }
    public BaseCard CardSlot2
    {
        get { return m_CardSlot2; }
    }
    public BaseCard CardSlot3
    {
        get { return m_CardSlot3; }
    }
    public Card CardType1
    {
        get { return m_CardType1; }
    }
    public Card CardType2
    {
        get { return m_CardType2; }
    }
    public Card CardType3
    {
        get { return m_CardType3; }
    }
    
    public Avatar SelectedAvatar
    {
        get { return m_SelectedAvatar; }
    }

    /// <summary>
    /// Only records the card type for slot 1, 2 or 3 and ignores any other slot number;
    /// InitCardsForGame creates the prefab later.
    /// </summary>
    public void EquipCard(int i_SlotToEquip, Card i_CardToEquip)
    {
        switch (i_SlotToEquip)
        {
        case 1:
            m_CardType1 = i_CardToEquip;
            break;
        case 2:
            m_CardType2 = i_CardToEquip;
            break;
        case 3:
            m_CardType3 = i_CardToEquip;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Loads each card from Resources by its enum name, so Card.Teleport needs a prefab at
    /// Cards/Teleport that carries a StyleSheet. Positions are first moved 3.5 units right.
    /// InitCard gets the slot number that DeActivateOtherCard relies on.
    /// </summary>
    public void InitCardsForGame(Vector3 i_CardPosition1, Vector3 i_CardPosition2, Vector3 i_CardPosition3)
    {
		i_CardPosition1.x += 3.5f;
		i_CardPosition2.x += 3.5f;
		i_CardPosition3.x += 3.5f;

        //create card
		string l_CardResourcePath = m_CardType1.ToString();
        GameObject l_Card = Instantiate(Resources.Load("Cards/" + l_CardResourcePath)) as GameObject;
		m_CardSlot1 = l_Card.GetComponent<BaseCard>();
		l_Card.transform.position = i_CardPosition1;
		l_Card.GetComponent<StyleSheet>().SetCameraRecursivly(GameBoardManager.Instance.m_HudCamera);
		m_CardSlot1.InitCard(1);

		l_CardResourcePath = m_CardType2.ToString();
		l_Card = Instantiate(Resources.Load("Cards/" + l_CardResourcePath)) as GameObject;
		m_CardSlot2 = l_Card.GetComponent<BaseCard>();
		l_Card.transform.position = i_CardPosition2;
		l_Card.GetComponent<StyleSheet>().SetCameraRecursivly(GameBoardManager.Instance.m_HudCamera);
		m_CardSlot2.InitCard(2);

		l_CardResourcePath = m_CardType3.ToString();
		l_Card = Instantiate(Resources.Load("Cards/" + l_CardResourcePath)) as GameObject;
		m_CardSlot3 = l_Card.GetComponent<SenseiPunch>();
		l_Card.transform.position = i_CardPosition3;
		l_Card.GetComponent<StyleSheet>().SetCameraRecursivly(GameBoardManager.Instance.m_HudCamera);
		m_CardSlot3.InitCard(3);
	}

    /// <summary>
    /// All three slots must already exist from InitCardsForGame. Each slot gets the same amount and
    /// clamps it at its own cost.
    /// </summary>
    public void AddEnergyToCards(int i_EnergyToAdd)
    {
		m_CardSlot1.AddEnergy(i_EnergyToAdd);
		m_CardSlot2.AddEnergy(i_EnergyToAdd);
		m_CardSlot3.AddEnergy(i_EnergyToAdd);
	}

	public void StopFx()
    {
		m_CardSlot1.StopFx();
		m_CardSlot2.StopFx();
		m_CardSlot3.StopFx();
	}

	public void ResetAllPowerMeters ()
    {
		m_CardSlot1.RemoveAllEnergy();
		m_CardSlot2.RemoveAllEnergy();
		m_CardSlot3.RemoveAllEnergy();
	}
	
	public void ShowTextEffect(string i_Text)
    {
		if(OnCardActivated != null)
			OnCardActivated(i_Text); 
	}
	
	/// <summary>
	/// Stores the selected card so ActionCompleted can finish it, then notifies Messenger listeners
	/// of OnCardUsed.
	/// </summary>
	public void CardUsed(BaseCard i_CardUsed)
    {
        m_CardUsed = i_CardUsed;
        Messenger.Broadcast("OnCardUsed");
    }

    /// <summary>
    /// Each `as` result converts to bool through UnityEngine.Object's implicit conversion, so the
    /// flag is set only for a Debugg, LevelUp or Meditate. The reference is cleared afterwards, so
    /// every call must follow its own CardUsed.
    /// </summary>
    public void ActionCompleted()
    {
		if( m_CardUsed as Debugg || m_CardUsed as LevelUp || m_CardUsed as Meditate )
        {
			GameBoardManager.Instance.m_NonActionCardWasUsed = true;
		}

		GameBoardManager.Instance.m_Avatar.PlayAnimPowerCard();
        m_CardUsed.CardWasUsed();
        m_CardUsed = null;
    }

    /// <summary>
    /// Deselects the two slots other than the given one; a slot outside 1 to 3 deselects nothing.
    /// </summary>
    public void DeActivateOtherCard(int i_Slot)
    {
        if(i_Slot == 1)
        {
            m_CardSlot2.UnActivateCard();
            m_CardSlot3.UnActivateCard();
        }
        else if(i_Slot == 2)
        {
            m_CardSlot1.UnActivateCard();
            m_CardSlot3.UnActivateCard();
        }
        else if(i_Slot == 3)
        {
            m_CardSlot1.UnActivateCard();
            m_CardSlot2.UnActivateCard();
        }
        
    }
    
    /// <summary>
    /// Each avatar gets two cards of its own plus SenseiPunch as its third, in slot order. Unlock
    /// levels climb 9, 19, 29 and 39, and Lion's -1 passes IsAvatarAvailable for any level from -1
    /// up.
    /// </summary>
    private void InitAvatarInfos()
    {
        m_AvatarCards = new Dictionary<Avatar, List<Card>>(5);
        m_AvatarCards.Add(Avatar.Lion, new List<Card>(2));
        m_AvatarCards.Add(Avatar.Fox, new List<Card>(2));
        m_AvatarCards.Add(Avatar.Monkey, new List<Card>(2));
        m_AvatarCards.Add(Avatar.Porcupine, new List<Card>(2));
        m_AvatarCards.Add(Avatar.Hawk, new List<Card>(2));
        
        m_AvatarCards[Avatar.Lion].Add(Card.LevelUp);
        m_AvatarCards[Avatar.Lion].Add(Card.QuakeStomp);
        m_AvatarCards[Avatar.Lion].Add(Card.SenseiPunch);
        
        m_AvatarCards[Avatar.Fox].Add(Card.Teleport);
        m_AvatarCards[Avatar.Fox].Add(Card.Meditate);
        m_AvatarCards[Avatar.Fox].Add(Card.SenseiPunch);
        
        m_AvatarCards[Avatar.Monkey].Add(Card.FirePunch);
        m_AvatarCards[Avatar.Monkey].Add(Card.MonkeyStrike);
        m_AvatarCards[Avatar.Monkey].Add(Card.SenseiPunch);

        m_AvatarCards[Avatar.Porcupine].Add(Card.Growth);
        m_AvatarCards[Avatar.Porcupine].Add(Card.Crush);
        m_AvatarCards[Avatar.Porcupine].Add(Card.SenseiPunch);

        m_AvatarCards[Avatar.Hawk].Add(Card.Debugg);
        m_AvatarCards[Avatar.Hawk].Add(Card.BatchDelete);
        m_AvatarCards[Avatar.Hawk].Add(Card.SenseiPunch);
        
        m_AvatarUnlock = new Dictionary<Avatar, int>(5);
        
        m_AvatarUnlock.Add(Avatar.Lion, -1);
        m_AvatarUnlock.Add(Avatar.Fox, 9);
        m_AvatarUnlock.Add(Avatar.Monkey, 19);
        m_AvatarUnlock.Add(Avatar.Porcupine, 29);
        m_AvatarUnlock.Add(Avatar.Hawk, 39);
    }
    
    /// <summary>
    /// Expects at least three cards in the avatar's list and equips them to slots 1, 2 and 3 in
    /// list order.
    /// </summary>
    public void SelectAvatar(Avatar i_Avatar)
    {
        List<Card> l_Cards = GetAvatarCards(i_Avatar);
        
        EquipCard(1, l_Cards[0]);
        EquipCard(2, l_Cards[1]);
        EquipCard(3, l_Cards[2]);
        m_SelectedAvatar = i_Avatar;
    }
    
    /// <summary>
    /// True once the level reaches the threshold: Monkey, at 19, is available at level 19 and above
    /// but not at 18.
    /// </summary>
    public bool IsAvatarAvailable(int i_Level, Avatar i_Avatar)
    {
        return m_AvatarUnlock[i_Avatar] <= i_Level;
    }

    /// <summary>
    /// Maps index 0 to 4 onto Lion, Fox, Monkey, Porcupine and Hawk, and falls back to Fox for any
    /// other index. Returns true only when the level equals the threshold exactly, for example Fox
    /// at level 9.
    /// </summary>
    public bool IsAvatarMustLevel(int i_Level, int i_AvatarIndex) 
    {
        Avatar l_Avatar = Avatar.Fox;
        switch(i_AvatarIndex)
        {
        case 0:
            l_Avatar = Avatar.Lion;
            break;
        case 1:
            l_Avatar = Avatar.Fox;
            break;
        case 2:
            l_Avatar = Avatar.Monkey;
            break;
        case 3:
            l_Avatar = Avatar.Porcupine;
            break;
        case 4:
            l_Avatar = Avatar.Hawk;
            break;
        
        }
        return m_AvatarUnlock[l_Avatar] == i_Level;
    }

    /// <summary>
    /// Each of the two fixed codes sets one avatar's threshold to -1; any other string changes
    /// nothing and returns false.
    /// </summary>
    public bool UnlockCardAvatar(string i_Code)
    {
        switch(i_Code)
        {
        case "000000000":
            m_AvatarUnlock[Avatar.Fox] = -1;
            break;
        case "000000001":
            m_AvatarUnlock[Avatar.Lion] = -1;
            break;
          default:
            return false;
        }

        return true;
    }

    public List<Card> GetAvatarCards(Avatar i_Avatar)
    {
        return m_AvatarCards[i_Avatar];
    }

    /// <summary>
    /// Linear search that returns the first matching cost, or -1 when the card is absent from the
    /// table.
    /// </summary>
    public int GetCardEnergyCost(Card i_Card)
    {
        foreach (CardEnergyCost l_Cost in m_EnergyCost) 
        {
            if( l_Cost.m_CardID == i_Card )
                return l_Cost.m_EnergyCost;
        }
        return -1;
    }
    
    /// <summary>
    /// Context-menu tool. It replaces the cost table by instantiating each card prefab, copying its
    /// m_EnergyCost and destroying the copy at once.
    /// </summary>
    [ContextMenu("Update EnergyCostList")]
    public void UpdateEnergyCost()
    {
        m_EnergyCost = new List<CardEnergyCost>();

        for (int i = 0; i < (int)Card.Count; i++)
        {
            //create card
       		string l_CardResourcePath = ((Card)i).ToString();
            GameObject l_Card = Instantiate(Resources.Load("Cards/" + l_CardResourcePath)) as GameObject;
    		BaseCard l_CardComp = l_Card.GetComponent<BaseCard>();
    		CardEnergyCost l_Cost = new CardEnergyCost();
    		l_Cost.m_CardID = (Card)i;
    		l_Cost.m_EnergyCost = l_CardComp.m_EnergyCost;
    		m_EnergyCost.Add(l_Cost);
    		DestroyImmediate(l_Card);
    	}
    }
    
    /// <summary>
    /// Suffix keyed on the selected avatar; Lion and any unlisted value get _Y.
    /// </summary>
    public string GetAvatarColorExtention()
    {
        string l_Ext = "_Y";
        switch (m_SelectedAvatar) 
        {
        case CardManager.Avatar.Porcupine:
            l_Ext = "_R";
            break;
        case CardManager.Avatar.Hawk:
            l_Ext = "_G";
            break;
        case CardManager.Avatar.Fox:
            l_Ext = "_P";
            break;
        case CardManager.Avatar.Lion:
            l_Ext = "_Y";
            break;
        case CardManager.Avatar.Monkey:
            l_Ext = "_B";
            break;
        }
        
        return l_Ext;
    }
}
