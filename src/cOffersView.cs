/*
 * Shows the limited-time offer screen. Open spawns the offer prefab under the HUD camera,
 * registers Close with the view stack, and fills the title, description, price, background and up
 * to five reward slots from the current AvailableOffer. A coroutine refreshes the countdown while
 * isOpen is set and the prefab reference exists. Closing clears isOpen, then destroys the prefab
 * after two end-of-frame waits, drops the reference and runs the tier-up check and memory release.
 * Both the expiry path and the purchase path mark the offer expired in cOffers first.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DebugUtility;

public class cOffersView : Singleton<cOffersView>
{

	/// <summary>
	/// Widget references of the spawned prefab; set in Open and cleared after the prefab is
	/// destroyed, which also ends the timer loop.
	/// </summary>
	private rOffers rOffers;
	/// <summary>
	/// Set by Open and cleared by Close; UpdateTime checks it before each refresh.
	/// </summary>
	public bool isOpen;
	
	protected cOffersView ()
	{
	}

	public void	Open()
	{
		isOpen=true;
		GameObject Views = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("OffersPrefab"));
		// Close is registered as the callback, so the view stack can dismiss this screen the same
		// way the close button does.
		Singleton<cViewStack>.Instance.PushView(Views, Close);
		// Parenting under the HUD camera and then resetting local position and scale places the
		// prefab at the camera's origin at unit scale.
		Views.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		Views.transform.localPosition = Vector3.zero;
		Views.transform.localScale = Vector3.one;
		
		// InitializeGUI and every later method read widgets through this reference, so it must be
		// set before any of them runs.
		this.rOffers = Views.GetComponent<rOffers>();
		
		InitializeGUI ();	
		
	}

	private void InitializeGUI()
	{
		rOffers.titleLbl.text = Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.Name;
		rOffers.descLbl.text = Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.Description;
		rOffers.timerLbl.text = Singleton<cOffers>.Instance.GetRemainingTime ();
		rOffers.priceLbl.text = Singleton<cInappHelper>.Instance.GetLocalisedItemPrice( Singleton<cData>.Instance.GameData.OffersData.AvailableOffer);
		
		// The offer's ItemID is looked up in the live catalog to build the catalog object that
		// supplies the background texture.
		Dictionary<string, object> catalogDic = GenericHelper.GetDictionary(Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.ItemID.ToString(),Singleton<cData>.Instance.GameData.LiveCatalogDictionary);
		mIsoObjectExt InAppData = new mIsoObjectExt(catalogDic,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.ItemID);
		Texture bgTex = Singleton<cCatalog>.Instance.GetUIImage(InAppData, rOffers.bg);
		rOffers.bg.mainTexture = bgTex;

		LoadItems ();
		
		// The coroutine rewrites the timer every second while the view is open.
		StartCoroutine (UpdateTime ());
	}

	/// <summary>
	/// Places rewards in the five slots according to their count: one goes to item3, two to item2
	/// and item4, three to item2 through item4, four to item2 through item5, and five to all slots.
	/// A count of zero or above five matches no branch, so no slot is filled. Rewards keep
	/// RewardArray order, so an offer with only gems and gold shows gems in item2 and gold in
	/// item4.
	/// </summary>
	private void LoadItems()
	{
		int count = Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray.Count;
		if(count==1)
		{
			DisplayingSingleItem(rOffers.item3,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[0]);
		}
		if(count==2)
		{
			DisplayingSingleItem(rOffers.item2,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[0]);
			DisplayingSingleItem(rOffers.item4,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[1]);
		}
		if(count==3)
		{
			DisplayingSingleItem(rOffers.item2,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[0]);
			DisplayingSingleItem(rOffers.item3,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[1]);
			DisplayingSingleItem(rOffers.item4,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[2]);
		}
		if(count==4)
		{
			DisplayingSingleItem(rOffers.item2,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[0]);
			DisplayingSingleItem(rOffers.item3,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[1]);
			DisplayingSingleItem(rOffers.item4,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[2]);
			DisplayingSingleItem(rOffers.item5,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[3]);
		}
		if(count==5)
		{
			DisplayingSingleItem(rOffers.item1,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[0]);
			DisplayingSingleItem(rOffers.item2,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[1]);
			DisplayingSingleItem(rOffers.item3,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[2]);
			DisplayingSingleItem(rOffers.item4,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[3]);
			DisplayingSingleItem(rOffers.item5,Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.RewardArray[4]);
		}

	}

	/// <summary>
	/// Activates the slot and writes the name, count and image; a count of 3 is shown as "X3".
	/// </summary>
	private void DisplayingSingleItem(GameObject goItem,mOfferReward rewardItem)
	{
		goItem.SetActive (true);
		rItem item = goItem.GetComponent<rItem>();
		item.itemName.text = rewardItem.Name;
		item.itemCount.text = "X" + rewardItem.Count;
		item.itemImage.mainTexture = rewardItem.Image;
	}

	/// <summary>
	/// Refreshes the countdown once per second; the loop exits at the first check after Close
	/// clears isOpen or after the prefab reference is nulled.
	/// </summary>
	private IEnumerator UpdateTime()
	{
		while (isOpen && rOffers != null)
		{
			rOffers.timerLbl.text = Singleton<cOffers>.Instance.GetRemainingTime ();
			yield return new WaitForSeconds (1.0f);
		}
	}

	public void OfferExpired()
	{
		StopCoroutine(UpdateTime());
	}

	/// <summary>
	/// Marks the offer expired, shows a localized notice with no dialog buttons, then closes the
	/// offer screen.
	/// </summary>
	public void ShowOfferExpiredDialog()
	{
		Singleton<cOffers>.Instance.OfferExpired ();
		string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
		string message = Singleton<cLocale>.Instance.GetString("KEY_OFFER_EXPIRED");
		Singleton<cCommonDialog>.Instance.ShowText(title,message,cCommonDialog.dialogButtonType.None,null);
		Close ();

		
	}

	/// <summary>
	/// Also marks the offer expired, but keeps the screen open and shows the success panel with
	/// localized text; DoneSuccessBtn closes it.
	/// </summary>
	public void PurchaseSuccessDialog()
	{
		Singleton<cOffers>.Instance.OfferExpired ();
		Singleton<cLocale>.Instance.SetLabelString("KEY_OFFER_PURCHASED",rOffers.successDialogText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DONE",rOffers.doneLbl);
		rOffers.successDialog.SetActive (true);
		
	}

	public void DoneSuccessBtn()
	{
		Close ();
	}

	private void CloseNextFrame()
	{
		// Reads rOffers.gameObject, so it requires Open to have set rOffers.
		StartCoroutine(CloseNextFrameCoroutine(rOffers.gameObject));
	}

	private IEnumerator CloseNextFrameCoroutine(GameObject go)
	{
		// The first wait resumes at the end of this frame and the second at the end of the next,
		// so the widgets stay valid through the following frame.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		GameObject.Destroy(go);
		
		// Clearing the reference ends UpdateTime's loop and marks the screen as torn down.
		this.rOffers = null;
		
		Singleton<cVipTierUpDialog>.Instance.CheckAndShowTierUpDialog();
		GenericHelper.FreeMemory();
		
	}

	/// <summary>
	/// Clearing isOpen ends the timer loop at its next check; destruction then happens through
	/// CloseNextFrame.
	/// </summary>
	public void Close()
	{
		StopCoroutine(UpdateTime());
		isOpen=false;
		CloseNextFrame();
	}

}
