/*
 * Public references to the My Alliance menu's widgets. cMyAllianceView reads them from the cloned
 * menu to set label text, switch tabs, place member cells and show or hide buttons.
 */
using UnityEngine;

public class rMyAllianceInfo : MonoBehaviour
{
    public GameObject menuItems;

    public UILabel AllianceName;
    public UILabel leaderHeader;
    public UILabel memberCountHeader;
    public UILabel honorPointsHeader;
    public UILabel warsWonHeader;

    public UILabel leaderName;
    public UILabel memberCount;
    public UILabel honorPointsCount;
    public UILabel warsWonCount;

    public UILabel memberTitleHeader;
    public UILabel memberNameHeader;
    public UILabel memberLevelHeader;
    public UILabel memberHonorPointsHeader;
    public UILabel supplyLimitHeader;
    public UILabel supplyLimitCount;

    public UILabel messageAllLabel;
    public UIButton messageAllBtn;

    public UILabel yourTitleFooter;
    public UILabel nextTitleFooter;
    public UILabel playerTitle;
    public UILabel nextTitle;
    public GameObject nextTitleGo;

    public UILabel myAllianceTabLabel;
    /// <summary>
    /// Each tab has an on object and an off object, and the tab-switch methods show exactly one of
    /// each pair.
    /// </summary>
    public GameObject myAlTabOn;
    public GameObject myAlTabOff;

    public UILabel searchAlliancesTab;
    public GameObject searchTabOn;
    public GameObject searchTabOff;

    public UILabel manage;
    public GameObject manageBtn;

    /// <summary>
    /// cMyAllianceView parents member cells under grid and watches scrollView for momentum moves.
    /// </summary>
    public UIScrollView scrollView;
    public UIGrid grid;

    public GameObject closeBtn;
}
