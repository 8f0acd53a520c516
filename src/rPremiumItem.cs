/*
 * References for one market entry. The init methods set storeItem or launderingItem, and Buy reads
 * it back.
 */
using UnityEngine;

public class rPremiumItem : MonoBehaviour 
{
	 public mStoreItem storeItem;
	 public mIsoObjectExt launderingItem;
	 public UILabel itemName;
	 public UILabel itemValue;
	 public UILabel itemLocalisedPrice;
	 public UITexture itemImage;
	 public GameObject saleTag;
	 public UILabel saleDiscount;
	
}
