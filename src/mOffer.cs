/*
 * Builds one offer from its catalog dictionary: text fields, images, lifetime, multilingual name
 * and description tables, and an ordered reward list. Rewards are added as gems, then gold, then
 * item1 to item5, each only when present. The list's order and length therefore decide which
 * offer-screen slots show them. Name and Description are localized on every read rather than
 * stored already translated. Price is not set by the constructor and stays null until it is
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class mOffer
{

	private int itemID;
	private string name;
	private Dictionary<string,object> nameMultiLingDic;
	private string description;
	private Dictionary<string,object> descMultiLingDic;
	private string bonusText;
	private string guiImage;
	private Dictionary<string,object> worldImage;
	private string productId;
	private string price;
	private int startTime;
	private int totalTime;
	private List<mOfferReward> rewardArray;

	/// <summary>
	/// startTime and productID come from the caller, and offerLifeTime becomes TotalTime. Example:
	/// rewardDiamonds 50, rewardCoins 0 and only item1 set to 12 with count 2 give two rewards,
	/// gems ×50 and then item 12 ×2.
	/// </summary>
	public mOffer (Dictionary<string,object> dictionary,int itemID,int startTime,string productID)
	{
		this.itemID = itemID;
		this.startTime = startTime;
		this.name = GenericHelper.GetValue<string,object>(dictionary,"itemName").ToString ();
		this.description = GenericHelper.GetValue<string,object>(dictionary,"longDesc").ToString ();
		this.bonusText = GenericHelper.GetValue<string,object>(dictionary,"bonusText").ToString ();
		this.guiImage = GenericHelper.GetValue<string,object>(dictionary,"image").ToString ();
		// The as casts leave these fields null when the stored value is not a dictionary.
		this.worldImage = GenericHelper.GetValue<string,object>(dictionary,"offerImage") as Dictionary<string,object>;
		this.productId = productID;
		this.totalTime = GenericHelper.IntValue(GenericHelper.GetValue<string,object>(dictionary,"offerLifeTime"));
		this.nameMultiLingDic = GenericHelper.GetValue<string,object>(dictionary,"itemNameMultiLingual") as Dictionary<string,object>;
		this.descMultiLingDic = GenericHelper.GetValue<string,object>(dictionary,"longDescMultiLingual") as Dictionary<string,object>;



		rewardArray = new List<mOfferReward> ();

		int rewardDiamonds = GenericHelper.IntValue( GenericHelper.GetValue<string,object>(dictionary,"rewardDiamonds") );
		// Only a positive amount adds a reward, so zero or a negative value leaves gems out.
		if(rewardDiamonds > 0)
		{
			Texture tex = Resources.Load("gift_openDiamonds") as Texture;
			string name = Singleton<cLocale>.Instance.GetString("KEY_GEMS");

			// Currency rewards carry item ID -1 and an empty description.
			mOfferReward itemReward = new mOfferReward(name,tex,rewardDiamonds,-1,string.Empty);
			rewardArray.Add(itemReward);

		}

		int rewardCoins = GenericHelper.IntValue( GenericHelper.GetValue<string,object>(dictionary,"rewardCoins") );
		if(rewardCoins > 0)
		{
			string name = Singleton<cLocale>.Instance.GetString("KEY_GOLD");
			Texture tex = Resources.Load("gift_openCoins") as Texture;

			mOfferReward itemReward = new mOfferReward(name,tex,rewardCoins,-1,string.Empty);
			rewardArray.Add(itemReward);

		}

		// The same two variables are reused for all five item slots; AddRewarItem skips any slot
		// without a valid ID.
		int item1 = GenericHelper.GetInt ("item1",dictionary);
		int item1Count =  GenericHelper.GetInt ("item1Count",dictionary);
		this.AddRewarItem (item1, item1Count);

		item1 = GenericHelper.GetInt ("item2",dictionary);
		item1Count =  GenericHelper.GetInt ("item2Count",dictionary);
		this.AddRewarItem (item1, item1Count);

		item1 = GenericHelper.GetInt ("item3",dictionary);
		item1Count =  GenericHelper.GetInt ("item3Count",dictionary);
		this.AddRewarItem (item1, item1Count);

		item1 = GenericHelper.GetInt ("item4",dictionary);
		item1Count =  GenericHelper.GetInt ("item4Count",dictionary);
		this.AddRewarItem (item1, item1Count);

		item1 = GenericHelper.GetInt ("item5",dictionary);
		item1Count =  GenericHelper.GetInt ("item5Count",dictionary);
		this.AddRewarItem (item1, item1Count);




	}

	/// <summary>
	/// IDs below 1 add nothing. The item's catalog entry decides its type: type 39 takes its name
	/// and image from HeroBaseItems, and other types take them from the catalog object, with the
	/// name localized.
	/// </summary>
	private void  AddRewarItem(int itemID,int count)
	{
		if(itemID<1)
			return;
		
		Dictionary<string,object> itemCatalogData = GenericHelper.GetValue<string,object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, itemID.ToString()) as Dictionary<string,object>;
		int itemType = -1;
		itemType = GenericHelper.GetInt("itemType",itemCatalogData);

		Texture image;
		string itemName;
		
		if (itemType == 39)
		{
			mHeroBase hero = GenericHelper.GetValue<string,mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems,itemID.ToString());
			image = hero.GetImage();
			itemName = hero.GetHeroName();
			
		}
		else
		{
			mIsoObjectExt isoObj = new mIsoObjectExt(itemCatalogData,itemID);
			image = Singleton<cCatalog>.Instance.GetUIImage(isoObj,null);
			itemName = Singleton<cLocale>.Instance.GetLocalizedDynamicString(isoObj.MultiLingualItemName,isoObj.ItemName);			
		}
		
		// Each item reward gets the offer's description, localized when the reward is built.
		string desc = Description;
		
		mOfferReward itemReward = new mOfferReward(itemName,image,count,itemID,desc);
		rewardArray.Add(itemReward);
	}

	public int ItemID {
		get {
			return this.itemID;
		}
		set {
			itemID = value;
		}
	}

	/// <summary>
	/// Passes the multilingual table and the plain name to GetLocalizedDynamicString on every read,
	/// so the result follows the current locale.
	/// </summary>
	public string Name {
		get {
			return Singleton<cLocale>.Instance.GetLocalizedDynamicString(this.nameMultiLingDic, name);
		}
	}

	public string Description {
		get {
			return Singleton<cLocale>.Instance.GetLocalizedDynamicString(this.descMultiLingDic, description);
		}
	}

	public string BonusText {
		get {
			return this.bonusText;
		}
		set {
			bonusText = value;
		}
	}

	public string GuiImage {
		get {
			return this.guiImage;
		}
		set {
			guiImage = value;
		}
	}

	public Dictionary<string,object> WorldImage {
		get {
			return this.worldImage;
		}
		set {
			worldImage = value;
		}
	}

	public string ProductId {
		get {
			return this.productId;
		}
		set {
			productId = value;
		}
	}

	public string Price {
		get {
			return this.price;
		}
		set {
			price = value;
		}
	}

	public int StartTime {
		get {
			return this.startTime;
		}
		set {
			startTime = value;
		}
	}

	public int TotalTime {
		get {
			return this.totalTime;
		}
		set {
			totalTime = value;
		}
	}

	public List<mOfferReward> RewardArray {
		get {
			return this.rewardArray;
		}
		set {
			rewardArray = value;
		}
	}
}
