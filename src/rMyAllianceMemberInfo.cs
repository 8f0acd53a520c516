/*
 * Holds public references for the member info popup prefab: caption, value and button labels
 * filled by SetLabels and SetMemberAtkAndDef, and four button objects whose UIButton
 * cMyAllianceMemberInfoDialog enables or disables. eMemberInfo reads playerName back as the target
 * member's name.
 */
using UnityEngine;

public class rMyAllianceMemberInfo : MonoBehaviour {

    // labels
    public UILabel playerName;
    public UILabel titleLabel;
    public UILabel levelLabel;
    public UILabel fightsWonLabel;
    public UILabel defenseScoreLabel;
    public UILabel armySizeLabel;
    public UILabel honorPointsLabel;
    public UILabel attackScoreLabel;
    public UILabel bountiesClaimedLabel;
    public UILabel playerTitle;
    public UILabel playerLevel;
    public UILabel fightsWonCount;
    public UILabel playerDefenseScore;
    public UILabel armyCount;
    public UILabel honorPointsCount;
    public UILabel playerAttackScore;
    public UILabel bountiesClaimedCount;
    public UILabel messageBtnLbl;
    public UILabel promoteBtnLbl;
    public UILabel demoteBtnLabel;
    public UILabel kickBtnLabel;

    // buttons
    public GameObject messageBtn;
    public GameObject promoteBtn;
    public GameObject demoteBtn;
    public GameObject kickBtn;

}
