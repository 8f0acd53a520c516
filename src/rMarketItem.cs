/*
 * Holds one market list entry: its frame sprites, image and name, the item's ID and type, its
 * locked and unlocked states, and the stat, cost, description and sold widgets for each kind of
 * item.
 */
using UnityEngine;

public class rMarketItem : MonoBehaviour 
{
    public UISprite itemBgLockedFrame;
    public UISprite itemBgUnlockedFrame;
    public UITexture image;
    public UILabel name;

    /// <summary>
    /// The click handlers pass ItemId and ItemType unchanged to cMarketPurchase.BeginPurchase.
    /// </summary>
    public int ItemId;
    public int ItemType;

    public GameObject lockedState;
    public UILabel unlockLevel;
    public UILabel unlockLevelCount;
	public UILabel unlockLevelRequiresLabel;
    /// <summary>
    /// Both click handlers return early while this is true, so a locked entry never starts a
    /// purchase.
    /// </summary>
    public bool isLocked;
    
    /// <summary>
    /// lockedState and unlockedState are the two alternative views of the entry.
    /// </summary>
    public GameObject unlockedState;

   
    public UILabel ownedCount;
    public UILabel ownedText;

   
    public GameObject army;
    public UILabel armyCount;
    public UILabel armyText;
    public UILabel armyMax;


    public GameObject energy;
    public UILabel energyCount;
    public UILabel energyText;
    public UILabel energyMax;

    
    public GameObject income;
    public UILabel incomeCount;
    public UILabel incomeTime;
    public UILabel incomeCollectionText;
    public UILabel minTextLabel;

    
    public GameObject stamina;
    public UILabel staminaCount;
    public UILabel staminaText;
    public UILabel staminaMax;

    
    public GameObject reputation;
    public UILabel reputationCount;
    public UILabel reputationText;

    
    /// <summary>
    /// There are separate roots for army defence and building defence, and they share defenceText
    /// and defenceCount.
    /// </summary>
    public GameObject defence;
    public GameObject armyDefence;
    public GameObject buildingDefence;

    public UILabel defenceText;
    public UILabel defenceCount;


    
    public GameObject attack;

    public UILabel attackText;
    public UILabel attackCount;


    
    public GameObject coins;
    public UILabel coinsCount;
  
    
    public GameObject diamonds;
    public UILabel diamondsCount;


    
    public UILabel description;    
    public UILabel boostCount;

    
    /// <summary>
    /// ownedItems and sold group the widgets for owned items and items already sold.
    /// </summary>
    public GameObject ownedItems;
    public GameObject sold;
    public UILabel soldLbl;
}
