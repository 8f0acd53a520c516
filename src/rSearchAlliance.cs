/*
 * Holds the widgets of the search screen, assigned in the prefab; cSearchAllianceView labels,
 * shows and hides them, and eSearchAlliances reads them for input.
 */
using UnityEngine;
using UnityEngine.UI;

public class rSearchAlliance : MonoBehaviour {
	
	/// <summary>
	/// Character counter shown while typing and hidden together with the cancel button.
	/// </summary>
	public UILabel searchNameCharCount;
	
	public UILabel tabLabel;
	public UIButton tabButtonDeactivated;
	public UIButton tabButtonActivated;
	public UIButton closeBtn;
	
	public UIInput searchField;
	public UIButton searchBtn;
	public UILabel searchBtnLabel;
	
	public UIButton cancelSearchBtn;
	public UILabel cancelSearchBtnLabel;
	
	public UILabel rankLabel;
	public UILabel allianceNameLabel; 
	public UILabel memberCountLabel;
	public UILabel leaderNameLabel;
	public UILabel actionLabel;
	
	public UILabel pageLabel;
	public UILabel pageCountLabel;	
	public UILabel searchNotFoundLabel;
	public UIGrid grid;
	
	public UIScrollView scrollView;
	/// <summary>
	/// The paging buttons are plain GameObjects that the view toggles directly.
	/// </summary>
	public GameObject firstBtn;
	public GameObject prevBtn;
	public GameObject nextBtn;
	public GameObject lastBtn;
	
	public rSearchAlliance () {

	}
}
