/*
 * Holds inspector-assigned references to the alliance menu's widgets, which cCreateAllianceView
 * reads and writes; it contains no logic.
 */
using UnityEngine;

public class rCreateAllianceDialog : MonoBehaviour
{
    public UILabel allianceCreateCost;
    public UIInput guildName;
    public UIInput guildDesc;
    public UILabel descCharCount;
    public UILabel nameCharCount;
    public UILabel descTitle;
    public UILabel nameTitle;
    public UILabel createBtnLabel;
    public UILabel allianceType;

    public UILabel openStatus;
    public UILabel closedStatus;
    public UILabel byRequestStatus;
    
    public Transform openBtn;
    public Transform closeBtn;
    public Transform byRequestBtn;
    /// <summary>
    /// Moved to the position of openBtn, closeBtn or byRequestBtn to mark the chosen status.
    /// </summary>
    public Transform tickMarkTransform;
    public UISprite tickMarkSprite;

    public GameObject allianceCreatedDialog;
    public UILabel allianceCreatedTitle;
    public UILabel allianceCreatedText;
    public UILabel allianceCreatedName;
    public UILabel allianceCreatedBtnLabel;

    public GameObject saveNameBtn;
    public UILabel saveNameLabel;
    public UILabel saveNameCost;

    public GameObject appointAndLeaveBtn;
    public UILabel appointAndLeaveLabel;

    public GameObject saveDescButton;
    public UILabel saveDescLabel;

    /// <summary>
    /// Widget groups for create and for edit; each opening activates one group and deactivates the
    /// other.
    /// </summary>
    public GameObject MenuItemsCreateNew;
    public GameObject MenuItemsEditCurrent;

}
