/*
 * References on the market prefab: the two tab pages and buttons, the balance labels and twelve
 * entry slots, which cPremiumMarketView fills.
 */
using UnityEngine;

public class rPremiumMarket : MonoBehaviour {

	public GameObject coinsOverCharacter;
	public GameObject GemsMarket;
	public GameObject GoldMarket;
	
	public UIButton gemsTab;
	public UILabel gemsTabLbl;
	public UIButton goldTab;
	public UILabel goldTabLbl;
	
	public UILabel userGemsLbl;
	public UILabel userGoldLbl;
	
	
	/// <summary>
	/// Gem slots one to six take StoreItems zero to five; the gold slots below take LaunderingItems
	/// in the same order.
	/// </summary>
	public GameObject gemsItem1;
	public GameObject gemsItem2;
	public GameObject gemsItem3;
	public GameObject gemsItem4;
	public GameObject gemsItem5;
	public GameObject gemsItem6;
	

	public GameObject goldItem1;
	public GameObject goldItem2;
	public GameObject goldItem3;
	public GameObject goldItem4;
	public GameObject goldItem5;
	public GameObject goldItem6;
	
	
}
