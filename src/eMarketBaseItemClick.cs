/*
 * Starts a purchase through cMarketPurchase for the item held on this object's rMarketItem,
 * ignoring clicks while it is locked.
 */
using UnityEngine;

public class eMarketBaseItemClick : MonoBehaviour 
{
	rMarketItem itemRef;

	public void Start () 
	{
		itemRef = gameObject.GetComponent<rMarketItem> ();
	}

	public void OnClick () 
	{
        if (itemRef.isLocked) {
			return;
        }

        Singleton<cMarketPurchase>.Instance.BeginPurchase (itemRef.ItemId, itemRef.ItemType);
	}
}
