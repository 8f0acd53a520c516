/*
 * Widget references on the offer prefab, which cOffersView fetches after instantiating it.
 */
using UnityEngine;

public class rOffers : MonoBehaviour
{

	public UILabel titleLbl;
	public UILabel descLbl;
	public UILabel priceLbl;
	public UILabel timerLbl;
	public UITexture bg;


	public GameObject blocker;

	public GameObject successDialog;
	public UILabel successDialogText;
	public UILabel doneLbl;

	/// <summary>
	/// Five reward slots; cOffersView activates and fills a subset of them chosen by the reward
	/// count.
	/// </summary>
	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	public GameObject item4;
	public GameObject item5;

}
