/*
 * Drives the alliance create-and-edit screen. Open records the embassy's current menu and the
 * Create or Edit context, then has cCreateAllianceView build the matching layout. Button handlers
 * check the typed name and description and the gem costs, show the loading overlay and pass
 * requests to cCreateAllianceServer. Its reply handlers call back into the Complete methods here,
 * which update the alliance and player data and show result dialogs. Close uses the context that
 * Open stored to choose which embassy menu to return to, so Open must run before Close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// All alliance related UI menus e.g clicking EMbassy building
// can use one FSM class that sets a state , changes the state to appropriate
// submenu and returns to one base form. Inside each submenu it's okay to initialize and destroy frequently 
// but for this base one must consider caching
// THis  class is able to perform for all allianceEmbassy cases if properly set - Free Floating
// Base form creation- Free floating with an introduction, 
// Submenus = Introduction, CreateAllianceMenu, EditAlliance, AppointLeader/Leave

public class cCreateAlliance : Singleton<cCreateAlliance>
{
    /// <summary>
    /// Create shows the new-alliance layout; Edit shows the rename, description and leave controls
    /// for the player's current alliance.
    /// </summary>
    public enum CreateMenuContext {
            Create,
            Edit
    };

    /// <summary>
    /// Set only through Open and read by OpenMenuBasedOnContext and Close; before any Open it holds
    /// the enum default, Create.
    /// </summary>
    CreateMenuContext currentContext;
    protected cCreateAlliance() {}

    public void Open(Transform parentTransform, CreateMenuContext context) {
        Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.Create);
        SetCurrentContext(context);
        OpenMenuBasedOnContext(parentTransform);
    }

    private void OpenMenuBasedOnContext(Transform parentTransform) {
         switch (currentContext) {
            case CreateMenuContext.Create:
                Singleton<cCreateAllianceView>.Instance.OpenInCreateMode(parentTransform);
                break;
            case CreateMenuContext.Edit:
                Singleton<cCreateAllianceView>.Instance.OpenInEditMode(parentTransform);
                // Edit mode starts with the tick mark on the status held in player data.
                SetAllianceStatus(Singleton<cData>.Instance.PlayerData.GuildStatus);
                break;
        }
    }

    // REQUEST TO CREATE A NEW ONE
    public void CreateAlliance() {
        // The name is checked first, so when both are too short only the name dialog appears.
        if (GetAllianceName() == null || GetAllianceDescription() == null) return;  // Error dialog already shown
        // Gems exactly equal to the create cost are enough, since the check uses >=.
        if (PlayerHasEnoughGemsToCreateNewAlliance()) {
           // A status not chosen yet falls back to "1", which the view maps to the open button.
           if (!AllianceStatusHasBeenSet()) {
              SetAllianceStatus("1");
           }
           Singleton<SNSLoader>.Instance.Show();
           // Name and description are read again here; both were just checked above.
           Singleton<cCreateAllianceServer>.Instance.CreateAlliance(GetAllianceName(), GetAllianceDescription(), Singleton<cCreateAllianceView>.Instance.AllianceStatus);
        }  
        else {
            Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
        }    
    }

    /// <summary>
    /// Runs after the server handler has stored PlayerData.GuildName, which is the name the success
    /// dialog shows.
    /// </summary>
    public void CreateAllianceCompleted(Dictionary<string, System.Object> resDict) {
        Singleton<cAllianceEmbassy>.Instance.RefreshCurrencyLabels();  
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCreateAllianceView>.Instance.ShowAllianceCreatedDialog(Singleton<cData>.Instance.PlayerData.GuildName); // PopUp - Say alliance created 
    }

    public void ErrorCreateAllianceServerCall() {
        Singleton<SNSLoader>.Instance.Hide();
    }

    public void SetAllianceStatus(string guildStatus) {
        Singleton<cCreateAllianceView>.Instance.SetAllianceStatus(guildStatus);
    }

    /// <summary>
    /// Only fields present in the response are applied; a missing key leaves the alliance, the view
    /// and player data as they were. The success dialog appears either way, and its helper also
    /// hides the loader.
    /// </summary>
    public void EditDescriptionComplete(Dictionary<string , System.Object> responseDict) {
         string newDescription = GetStringForKey("i454",responseDict);
         if (newDescription != null) {
             Singleton<cMyAlliance>.Instance.UpdateAllianceDescription(newDescription);
             Singleton<cCreateAllianceView>.Instance.SetAllianceDescription(newDescription);
         }
         string newStatus = GetStringForKey ("i3295",responseDict);
         if (newStatus != null) {
             Singleton<cData>.Instance.PlayerData.GuildStatus = newStatus;
             SetAllianceStatus(newStatus);
         }

         ShowDialog("KEY_SUCCESS", "KEY_ALLIANCE_DESC_CHANGED_SUCCESSFULLY");

    }

    public void SaveNameClicked() {
        // Gems are checked before the name, so a player without enough gems sees the currency
        // dialog even when the name is too short.
        if (!PlayerHasEnoughGemsToRenameAlliance()) {
           Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg();
           return;
        }

        string allianceNewName = GetAllianceName();
        if (allianceNewName == null) return;

        // Nothing is sent yet; Yes runs CallServerToChangeAllianceName and No runs DoNothing.
        Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_SURE_CHANGE_ALLIANCE_NAME",
                                                        "KEY_YES", "KEY_NO", CallServerToChangeAllianceName, DoNothing);
    }

    private void CallServerToChangeAllianceName() {
       // The name is read and checked again when Yes is pressed, so the field's text at that
       // moment is what gets sent.
       string allianceNewName = GetAllianceName();
       if (allianceNewName == null) return;
       Singleton<SNSLoader>.Instance.Show();
       Singleton<cCreateAllianceServer>.Instance.ChangeAllianceName(allianceNewName);
    }

    /// <summary>
    /// Receives the name returned by the server, not the typed one.
    /// </summary>
    public void ChangeNameComplete(string newNameOnServer) {
         Singleton<cAllianceEmbassy>.Instance.RefreshCurrencyLabels();
         Singleton<SNSLoader>.Instance.Hide();
         Singleton<cMyAlliance>.Instance.UpdateAllianceName(newNameOnServer);
         ShowDialog("KEY_SUCCESS", "KEY_ALLIANCE_NAME_CHANGED");
    }

    /// <summary>
    /// In Create context Close leads to ASubMenuWasClosed, which uses GuildId to decide whether to
    /// close or re-show the create-or-join screen.
    /// </summary>
    public void OkClickedAfterAllianceCreation() {
        Close();
    } 

    // Called by UI EVENT
    public void NameTyped() {
        // For now just update the character limit count
        Singleton<cCreateAllianceView>.Instance.UpdateNameCharCount();    
    }

    public void DescriptionTyped() {
        // For now just update the character limit count
        Singleton<cCreateAllianceView>.Instance.UpdateDescCharCount();
    }

    /// <summary>
    /// Unlike renaming, saving the description has no gem check; the chosen status is sent with it
    /// and defaults to "1" when unset.
    /// </summary>
    public void SaveDescClicked() {
        string allianceNewDescription = GetAllianceDescription();
        if (allianceNewDescription == null) return;
        if (Singleton<cCreateAllianceView>.Instance.AllianceStatus == null) {
            SetAllianceStatus("1");
        }
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cCreateAllianceServer>.Instance.ChangeAllianceDescription(allianceNewDescription, Singleton<cCreateAllianceView>.Instance.AllianceStatus);
    }

    /// <summary>
    /// Close runs first, so the edit view is destroyed and My Alliance re-enabled before the leave
    /// menu opens with the current members list.
    /// </summary>
    public void AppointAndLeaveClicked() {
        Close();
        Singleton<cLeaveAlliance>.Instance.Open(Singleton<cMyAlliance>.Instance.MembersList);
    }
    
    public void Close() {
        // These are called because there is uncertainity as to whether user taps on close
        // directly or after some operation
        Singleton<cCreateAllianceView>.Instance.Close();
        GenericHelper.FreeMemory();
        // Create returns to the create-or-join screen and Edit returns to My Alliance info, each
        // marked as the embassy's current menu.
        switch (currentContext) {
            case CreateMenuContext.Create:
                Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.CreateOrJoin);
                Singleton<cCreateOrJoinAlliance>.Instance.ASubMenuWasClosed();
                break;
            case CreateMenuContext.Edit:
                Singleton<cAllianceEmbassy>.Instance.SetCurrentOpenMenu(cAllianceEmbassy.MenusEnum.MyAllianceInfo);
                Singleton<cMyAlliance>.Instance.EnableMenu();
                break;
        }
    }

    void SetCurrentContext(CreateMenuContext context) {
        currentContext = context;
    }

    private void DoNothing() {
    }

    bool AllianceStatusHasBeenSet() {
        if (Singleton<cCreateAllianceView>.Instance.AllianceStatus == null) return false;
        return true;
    }

    private bool PlayerHasEnoughGemsToCreateNewAlliance() {
        if (Singleton<cData>.Instance.PlayerData.Gems >= Singleton<cData>.Instance.GameData.AllianceSettings.AllianceCreateCost) return true;
        return false;
    }

    private bool PlayerHasEnoughGemsToRenameAlliance() {
        if (Singleton<cData>.Instance.PlayerData.Gems >= Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRenameCost) return true;
        return false;
    }

    /// <summary>
    /// Unwanted characters are stripped before the minimum-length check, so "[ab]" becomes "ab" and
    /// counts as 2; the stripped text is what gets sent.
    /// </summary>
    private string GetAllianceName() {
        String str = RemoveUnwantedCharacters(Singleton<cCreateAllianceView>.Instance.AllianceName);
        if (str.Length < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameMinLength) {
            ShowDialog("KEY_SORRY", "KEY_ALLIANCE_NAME_SHORT");
            return null;
        }
        return str;
    }

    private string GetAllianceDescription() {
        String str = RemoveUnwantedCharacters(Singleton<cCreateAllianceView>.Instance.AllianceDescription);
        if (str.Length < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescMinLength) {
            ShowDialog("KEY_SORRY", "KEY_ALLIANCE_DESCRIPTION_SHORT");
            return null;
        }
        return str;
    }

    /// <summary>
    /// Each entry is removed with string.Replace, which matches literal text rather than a pattern;
    /// for example "^a*b" becomes "ab".
    /// </summary>
    public string RemoveUnwantedCharacters(string str) {
        String[] characters = new String[]{"^", "[", "]", "\\s", "*"};  
            
        for (int count = 0; count < characters.Length; count++)  
        {  
            str = str.Replace(characters[count], string.Empty);  
        }  
    
        return str; 
    }

    // HELPER FUCNTIONS

    private void ShowDialog(string title, string text) {
        // Hides the loader first, so a dialog raised after a server reply also ends the waiting
        // state.
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(title, text, cCommonDialog.dialogButtonType.Ok, null);
    }

    /// <summary>
    /// True only when the value under key is the string "5002"; a missing value or any other string
    /// gives false.
    /// </summary>
    public bool IsTrue(string key, Dictionary<string, System.Object> dict) {
        String val = GenericHelper.GetString(key, dict);
        if(val != null) {
            if (val.Equals("5002")) return true;
        }
        return false;
    }

    /// <summary>
    /// The ContainsKey guard makes an absent key return null without calling
    /// GenericHelper.GetString.
    /// </summary>
    private string GetStringForKey(string key, Dictionary<string, System.Object> dict) {
        if (dict.ContainsKey(key)) {
            return GenericHelper.GetString(key, dict);
        }
        return null;
    }
}
