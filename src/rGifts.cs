using UnityEngine;

/// <summary>
/// Holds the scene references for the gift shop: the scrolling row of package cards and the
/// counters above it.
/// </summary>
public class rGifts : MonoBehaviour 
{
	public UILabel titleLbl;
	public UILabel giftsUnopenedLbl;
	public UILabel suppliesUnopenedLbl;
	/// <summary>
	/// How many more gifts and supplies may be opened today.
	/// </summary>
	public UILabel remainingLbl;

	public UIScrollView giftScroll;
	public UIGrid giftGrid;

	/// <summary>
	/// The opened package shown over the shop. It is made when a package is opened and destroyed
	/// by cGifts.CloseGiftOpened, so it is set at run time and not part of the prefab.
	/// </summary>
	[System.NonSerialized]
	public rGiftOpened giftOpenedView;
}
