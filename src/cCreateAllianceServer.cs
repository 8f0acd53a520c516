/*
 * Sends three alliance management requests as POST forms through cServer and handles their
 * replies: create, change description and rename. Each request builds a string dictionary of form
 * fields that includes the player's uid. Each success callback checks response flags in a fixed
 * order, and the first flag that is set shows its dialog and ends handling. Only after those
 * checks does it apply the returned user data and hand the result to cCreateAlliance. Every dialog
 * here hides the loading overlay that cCreateAlliance showed before sending.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class cCreateAllianceServer : Singleton<cCreateAllianceServer>
{
    // SERVER CALLS
    const string CREATE_ALLIANCE_URL_STRING = "guild_manage/create";
    const string CHANGE_ALLIANCE_DESCRIPTION_URL_STRING = "guild_manage/set_description";
    const string CHANGE_ALLIANCE_NAME_URL_STRING = "guild_manage/set_name";

    protected cCreateAllianceServer() {}

    /// <summary>
    /// guildStatus is the view's stored status code, sent as given.
    /// </summary>
    public void CreateAlliance(string guildName , string guildDesc, string guildStatus) {
        String url = CREATE_ALLIANCE_URL_STRING;
        Dictionary<string, string> dict = new Dictionary<string, string>();	
        dict.Add ("guild_desc", guildDesc);
        dict.Add ("guild_name", guildName);
        dict.Add ("uid", Singleton<cData>.Instance.GameData.UniqueId);
        dict.Add ("guild_status", guildStatus);
        Singleton<cServer>.Instance.SendPostRequest(url, dict, CreateAllianceComplete, CreateAllianceError, kServer.REQUEST_TYPE.None, false); 
    }

    private void CreateAllianceComplete(Dictionary<string , System.Object> resDict) {
        // Checked in order: profane name, profane description, name taken; the first one set shows
        // its dialog and returns before any user data is applied.
        if (ShowDialogForCondition("i481", "KEY_PROFANITY_ALERT", "KEY_PROFANE_NAME", resDict)) return;
        if (ShowDialogForCondition("i482", "KEY_PROFANITY_ALERT", "KEY_PROFANE_DESCRIPTION", resDict)) return;
        if (ShowDialogForCondition("i483", "KEY_NAME_TAKEN", "KEY_THIS_NAME_IS_TAKEN", resDict)) return;

        // User data is applied before the guild name, so cData is updated before
        // CreateAllianceCompleted refreshes the currency labels.
        if(resDict.ContainsKey("i4")) {
            Dictionary<string, System.Object> userData = GenericHelper.GetDictionary("i4", resDict);
            Singleton<cData>.Instance.UpdateUserData(userData, true);          
        }
        // UPDATED BY ALLIANCE CREATION
        if(resDict.ContainsKey("i452")) {
           // Must be set before the next call, because CreateAllianceCompleted shows
           // PlayerData.GuildName in the success dialog.
           Singleton<cData>.Instance.PlayerData.GuildName = GenericHelper.GetString("i452", resDict);
           Singleton<cCreateAlliance>.Instance.CreateAllianceCompleted(resDict); 
        }
    }

    /// <summary>
    /// A request failure shows a generic error dialog, which also hides the loader.
    /// </summary>
    private void CreateAllianceError() {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }


    // UPDATE CHANGES      
    public void ChangeAllianceDescription(string newDescription , string newStatus) {
        String url = CHANGE_ALLIANCE_DESCRIPTION_URL_STRING;
        Dictionary<string, string> dict = new Dictionary<string, string>();	
        dict.Add ("guild_desc", newDescription);
        dict.Add ("guild_status", newStatus);
        // guild_id comes from player data, so the change targets the player's current alliance.
        dict.Add ("guild_id", Singleton<cData>.Instance.PlayerData.GuildId);
        dict.Add ("uid", Singleton<cData>.Instance.GameData.UniqueId);
        Singleton<cServer>.Instance.SendPostRequest(url, dict, ChangeDescriptionComplete, ChangeDescriptionError, kServer.REQUEST_TYPE.None, false); 
    }

    private void ChangeDescriptionComplete(Dictionary<string , System.Object> resDict) {
        // Same error as creating guild - so a common class can be used instead of this
        if (ShowDialogForCondition("i482" ,"KEY_PROFANITY_ALERT" , "KEY_PROFANE_DESCRIPTION", resDict)) return;
        if (ShowDialogForCondition("i503" , "KEY_ERROR", "KEY_NOT_AUTHORISED", resDict)) return;
        // "i499" decides the outcome: "5002" applies the edit; "5003" shows the
        // member-not-in-alliance dialog.
        if (IsTrue("i499", resDict)) {
            Singleton<cCreateAlliance>.Instance.EditDescriptionComplete(resDict);
        } else if (ShowDialogForCondition("i499" , "KEY_ERROR" , "KEY_MEMBER_NOT_IN_ALLIANCE", resDict, false )) {
            return;
        }
    }

    private void ChangeDescriptionError() {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }

    public void ChangeAllianceName(string newName) {
        String url = CHANGE_ALLIANCE_NAME_URL_STRING;
        Dictionary<string, string> dict = new Dictionary<string, string>();	
        dict.Add ("guild_id", Singleton<cData>.Instance.PlayerData.GuildId);    
        dict.Add ("guild_name", newName);
        dict.Add ("uid", Singleton<cData>.Instance.GameData.UniqueId);
        Singleton<cServer>.Instance.SendPostRequest(url, dict, ChangeNameComplete, ChangeNameError, kServer.REQUEST_TYPE.None, false); 
    }

    void ChangeNameComplete(Dictionary<string , System.Object> resDict) {

        // Same order as creation plus a not-authorised check; any match returns before user data
        // or the name change is applied.
        if (ShowDialogForCondition("i481", "KEY_PROFANITY_ALERT", "KEY_PROFANE_NAME",resDict)) return;
        if (ShowDialogForCondition("i482", "KEY_PROFANITY_ALERT", "KEY_PROFANE_DESCRIPTION",resDict)) return;
        if (ShowDialogForCondition("i483", "KEY_NAME_TAKEN", "KEY_THIS_NAME_IS_TAKEN",resDict)) return;
        if (ShowDialogForCondition("i503", "KEY_ERROR", "KEY_NOT_AUTHORISED",resDict)) return;

        if(resDict.ContainsKey("i4")) {
            Dictionary<string, System.Object> userData = GenericHelper.GetDictionary("i4", resDict);
            Singleton<cData>.Instance.UpdateUserData(userData, true);          
        }
        // The server's name, not the typed one, is stored in player data and passed on.
        var newName = GetStringForKey("i452", resDict);
        if (newName != null) {
           Singleton<cData>.Instance.PlayerData.GuildName = newName;
           Singleton<cCreateAlliance>.Instance.ChangeNameComplete(newName);
        }
    }

    void ChangeNameError() {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }
    
    /// <summary>
    /// condition selects the test: true shows the dialog when the value is "5002", false when it is
    /// "5003". Any other value, or none, shows nothing and returns false so the caller continues.
    /// </summary>
    private bool ShowDialogForCondition(string key, string title, string text, Dictionary<string,System.Object> dict, bool condition = true) {
         if (condition) {
             if (IsTrue(key,dict)) {
                ShowDialog(title ,text);
                return true;
             }
         }
         else {
             if (IsFalse(key,dict)) {
                ShowDialog(title,text);
                return true;
             }
         }
         return false;
    }

    private void ShowDialog(string title, string text) {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(title, text, cCommonDialog.dialogButtonType.Ok, null);
    }    

    private bool IsTrue(string key, Dictionary<string, System.Object> dict) {
        String val = GenericHelper.GetString(key, dict);
        if(val != null) {
            if (val.Equals("5002")) return true;
        }
        return false;
    }

    /// <summary>
    /// Counterpart of IsTrue: true only for the string "5003".
    /// </summary>
    private bool IsFalse(string key, Dictionary<string, System.Object> dict) {
        String val = GenericHelper.GetString(key, dict);
        if(val != null) {
            if (val.Equals("5003")) return true;
        }
        return false;
    }

    private string GetStringForKey(string key, Dictionary<string, System.Object> dict) {
        if (dict.ContainsKey(key)) {
            return GenericHelper.GetString(key, dict);
        }
        return null;
    }

}
