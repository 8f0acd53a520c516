/*
 * Builds and updates the create/edit alliance menu. Init creates a mCreateAllianceData holder if
 * none exists. Its first access to ClonedMenuObject loads and clones the menu prefab, and Init
 * then pushes the clone on cViewStack with cCreateAlliance.Close, parents it and fills the shared
 * labels. OpenInCreateMode or OpenInEditMode then turns on the matching widget group and fills the
 * labels for that mode. ReferenceFile and AllianceStatus read through the holder, so they work
 * only between Init and Close. Close destroys the clone and drops the holder, so the next open
 * builds everything again.
 */
using System;
using UnityEngine;

// THIS VIEW CLASS CAN HANDLE EDIT , CREATE CASES , COULD JUST PUT IT
// IN FOR EDIT AND DELETE PROPERTIES IN CASE FOR CREATE.
// CACHING ISN'T NEEDED SINCE THIS ISN'T HAMMERED - LESS.
// A COMMON MENU FOR EDIT & CREATE -> EASIER TO MANAGE LISTENERS THAT WAY

public class cCreateAllianceView : Singleton<cCreateAllianceView>
{
    /// <summary>
    /// Null before the first Init and after each Close.
    /// </summary>
    private mCreateAllianceData viewData;

    protected cCreateAllianceView() {}

    public void OpenInCreateMode(Transform parentTransform) {
        Init(parentTransform);
        HideEditMenu();
        ShowCreateMenu();
        SetLabelsForCreateMenu();
    }

    public void OpenInEditMode(Transform parentTransform) {
        Init(parentTransform);
        HideCreateMenu();
        ShowEditMenu();
        SetLabelsForEditMenu();
    }

    public void Init(Transform parentTransform) {
        if (viewData == null) {
            viewData = new mCreateAllianceData();
        }
        // Reading ClonedMenuObject here instantiates the prefab if needed; cCreateAlliance.Close
        // is the callback pushed with it.
        Singleton<cViewStack>.Instance.PushView(viewData.ClonedMenuObject, Singleton<cCreateAlliance>.Instance.Close);
        // Setting transform.parent keeps world position and scale, so the local scale and position
        // are reset to place the clone at the parent's origin.
        viewData.ClonedMenuObject.transform.parent = parentTransform;
        viewData.ClonedMenuObject.transform.localScale = Vector3.one;
        viewData.ClonedMenuObject.transform.localPosition = Vector3.zero;
        SetCommonLabels();
        // The created dialog is part of the cloned menu and starts hidden in both modes.
        HideAllianceCreatedDialog();
    }

    public void HideAllianceCreatedDialog() {
        NGUITools.SetActive(ReferenceFile.allianceCreatedDialog, false);
    }

    public void ShowAllianceCreatedDialog(string allianceName) {
        ReferenceFile.allianceCreatedTitle.text = Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE_CREATED");
        ReferenceFile.allianceCreatedText.text = Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE_CREATED_SUCCESFULLY");
        ReferenceFile.allianceCreatedName.text = allianceName;
        ReferenceFile.allianceCreatedBtnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_OK_CAPITALIZED");
        NGUITools.SetActive(ReferenceFile.allianceCreatedDialog, true);
    }

    // Fill default values
    public void SetCommonLabels() {
        // The counters show the current length over the configured maximum; an empty name with a
        // limit of 20 shows 0/20.
        if (ReferenceFile != null) {
            ReferenceFile.guildDesc.characterLimit = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescLength;
            ReferenceFile.guildName.characterLimit = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameLength;
            ReferenceFile.descCharCount.text = ReferenceFile.guildDesc.value.Length + "/" + Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescLength;
            ReferenceFile.nameCharCount.text = ReferenceFile.guildName.value.Length + "/" + Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameLength;
            ReferenceFile.nameTitle.text = Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE_NAME");
            ReferenceFile.descTitle.text = Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE_DESCRIPTION");
            ReferenceFile.allianceType.text = Singleton<cLocale>.Instance.GetString("KEY_STATUS");
            Singleton<cLocale>.Instance.SetLabelString("KEY_OPEN", ReferenceFile.openStatus);
            Singleton<cLocale>.Instance.SetLabelString("KEY_CLOSE", ReferenceFile.closedStatus);
            Singleton<cLocale>.Instance.SetLabelString("KEY_JOIN_BY_REQUEST", ReferenceFile.byRequestStatus);
            ReferenceFile.guildDesc.label.alignment = NGUIText.Alignment.Left;
        }
    }

    private void SetLabelsForEditMenu() {
        // Fields are prefilled from cMyAlliance, and the rename cost label shows the configured
        // rename cost.
        ReferenceFile.guildDesc.value = Singleton<cMyAlliance>.Instance.AllianceDescription;
        ReferenceFile.guildName.value = Singleton<cMyAlliance>.Instance.AllianceName;
        ReferenceFile.saveNameCost.text = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRenameCost.ToString();
        ReferenceFile.saveNameLabel.text = Singleton<cLocale>.Instance.GetString("KEY_SAVE");
        ReferenceFile.appointAndLeaveLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEAVE_ALLIANCE");
        ReferenceFile.saveDescLabel.text = Singleton<cLocale>.Instance.GetString("KEY_SAVE");
        SetAllianceStatus(Singleton<cData>.Instance.PlayerData.GuildStatus);
    }

    private void SetLabelsForCreateMenu() {
        ReferenceFile.allianceCreateCost.text = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceCreateCost.ToString();
        ReferenceFile.guildName.defaultText = Singleton<cLocale>.Instance.GetString("KEY_ENTER_ALLIANCE_NAME");
        ReferenceFile.guildDesc.defaultText = Singleton<cLocale>.Instance.GetString("KEY_ENTER_ALLIANCE_DESCRIPTION");
        Singleton<cLocale>.Instance.SetLabelString("KEY_CREATE", ReferenceFile.createBtnLabel);
        // Set default alliance
        SetAllianceStatus("1");
    }

    /// <summary>
    /// Stores the code even when it is not recognised; only "1", "3" and "2" move the tick mark, to
    /// the open, closed and by-request buttons.
    /// </summary>
    public void SetAllianceStatus(string guildStatus) {
        viewData.AllianceStatus = guildStatus;
        switch (guildStatus) {
            case "1":
                ReferenceFile.tickMarkTransform.position = ReferenceFile.openBtn.position;
                break;
            case "3":
                ReferenceFile.tickMarkTransform.position = ReferenceFile.closeBtn.position;
                break;
            case  "2":  // By request
                ReferenceFile.tickMarkTransform.position = ReferenceFile.byRequestBtn.position;
                break;
        }
    }

    /// <summary>
    /// Colours the counter red below the minimum length and white otherwise. With a minimum of 3
    /// and a limit of 20, a 2-character name shows 2/20 in red. It uses the raw field length,
    /// before any characters are stripped.
    /// </summary>
    public void UpdateNameCharCount() {
        UILabel nameCount = ReferenceFile.nameCharCount;
        int currentChars =  ReferenceFile.guildName.value.Length;

        if (currentChars < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameMinLength) {
            nameCount.color = Color.red;
        }
        else {
            nameCount.color = Color.white;
        }
        nameCount.text = currentChars + "/" + Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameLength;
    }

    /// <summary>
    /// Same rule for the description, using its own minimum and maximum.
    /// </summary>
    public void UpdateDescCharCount() {
          UILabel descCount = ReferenceFile.descCharCount;
          int currentChars =  ReferenceFile.guildDesc.value.Length;
          if (currentChars < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescMinLength) {
               descCount.color = Color.red;
          }
          else {
               descCount.color = Color.white;
          }
          descCount.text = currentChars + "/" + Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescLength;
    }

    public void SetAllianceName(string name) {
        ReferenceFile.guildName.value = name;
    }

    public void SetAllianceDescription(string description) {
        ReferenceFile.guildDesc.value = description;
    }

    private void HideEditMenu() {
        NGUITools.SetActive(ReferenceFile.MenuItemsEditCurrent, false);
    }

    private void ShowEditMenu() {
        NGUITools.SetActive(ReferenceFile.MenuItemsEditCurrent, true);
    }

    private void HideCreateMenu() {
        NGUITools.SetActive(ReferenceFile.MenuItemsCreateNew, false);
    }

    private void ShowCreateMenu() {
        NGUITools.SetActive(ReferenceFile.MenuItemsCreateNew, true);
    }

    /// <summary>
    /// Afterwards ReferenceFile, AllianceStatus and the field getters need viewData and so require
    /// Init to run again.
    /// </summary>
    public void Close() {
        if (viewData.ClonedMenuObject != null) {
            UnityEngine.Object.Destroy(viewData.ClonedMenuObject);
        }
        viewData = null;
    }

    /// <summary>
    /// REFERENCES AND PROPERTIES
    /// </summary>

    public rCreateAllianceDialog ReferenceFile {
        // Resolved through the holder, which fetches rCreateAllianceDialog from the clone on first
        // use.
        get {
            return viewData.ReferenceFile;
        }
    }

    public string AllianceStatus {
        get {
            return viewData.AllianceStatus;
        }
    }

    /// <summary>
    /// Raw field text; cCreateAlliance strips unwanted characters before using it.
    /// </summary>
    public string AllianceDescription { 
        get {
            return ReferenceFile.guildDesc.value;
        }
    }

    public string AllianceName { 
        get {
            return ReferenceFile.guildName.value;
        }
    }
    
}
