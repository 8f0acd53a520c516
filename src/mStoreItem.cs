/*
 * Holds one store item. The constructor reads only the name, localized names, description,
 * localized descriptions and product group from a catalog entry. Product ID, price, diamonds,
 * discount, item type and image dictionary keep their default values until
 * cInappHelper.LoadInAppData sets them through the properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class mStoreItem
{
	private string name;
	private Dictionary<string, object> nameMultiLingDic;
	private string description;
	private Dictionary<string, object> descMultiLingDic;
	private string productID;
	private int itemType;
	private string productGroup;
	private int diamonds;
	private float inAppPrice;
	private float discountedPercentage;
	private Dictionary<string, object> imageDic;
	
	public mStoreItem(Dictionary<string, object> dict)
	{
		// The text fields are converted with ToString; the localized entries use "as" and are null
		// when the value is not a Dictionary<string, object>.
		name = GenericHelper.GetValue<string, object>(dict, "i3403").ToString();
		nameMultiLingDic = GenericHelper.GetValue<string, object>(dict, "i3405") as Dictionary<string, object>;
		
		description = GenericHelper.GetValue<string, object>(dict, "i3408").ToString();
		descMultiLingDic = GenericHelper.GetValue<string, object>(dict, "i3410") as Dictionary<string, object>;
		
		// ProductGroup is the key LoadInAppData uses to find this item's products.
		productGroup = GenericHelper.GetValue<string, object>(dict, "i3411").ToString();
	}	
	
	#region Public Params 
	public string Name
	{
		get{ return name; }
		set{ name = value; }
	}
	
	public Dictionary<string, object> NameMultiLingDic
	{
		get{ return nameMultiLingDic; }
		set{ nameMultiLingDic = value; }
	}
	
	public string Description
	{
		get{ return description; }
		set{ description = value; }
	}
	
	public Dictionary<string, object> DescMultiLingDic
	{
		get{ return descMultiLingDic; }
		set{ descMultiLingDic = value; }
	}
	
	public string ProductID
	{
		get{ return productID; }
		set{ productID = value; }
	}
	
	public int ItemType
	{
		get{ return itemType; }
		set{ itemType = value; }
	}
	
	public string ProductGroup
	{
		get{ return productGroup; }
		set{ productGroup = value; }
	}
	
	public int Diamonds
	{
		get{ return diamonds; }
		set{ diamonds = value; }
	}
	
	public float InAppPrice
	{
		get{ return inAppPrice; }
		set{ inAppPrice = value; }
	}
	
	public float DiscountedPercentage
	{
		get{ return discountedPercentage; }
		set{ discountedPercentage = value; }
	}
	
	public Dictionary<string, object> ImageDic
	{
		get{ return imageDic; }
		set{ imageDic = value; }
	}

	#endregion
	
}
