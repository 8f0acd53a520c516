/*
 * Holds references to the raids prefab's labels, tabs, scroll view, grid and empty-state sprites.
 * cRaidsView fetches this component after instantiating the prefab and drives the whole popup
 * through it.
 */
using UnityEngine;

public class rRaidsView : MonoBehaviour
{
	public GameObject raidsView;

	public UILabel healthLbl;

	public UILabel staminaLbl;

	public UILabel staminaTimerLbl;

	public UILabel levelLbl;

	public UILabel armySizeLbl;

	public UILabel raidsTitleLbl;

	public UIButton raidsBtn;

	public UILabel raidsBtnLbl;

	public UIButton warsBtn;

	public UILabel warsBtnLbl;

	public UIScrollView scrollView;

	public UIGrid grid;

	public UISprite noWarBg;

	public UILabel warComingSoonLbl;

	public UISprite emptyRaidImage;

	public UILabel noOpponensfoundLbl;

	protected rRaidsView()
	{
	}
}
