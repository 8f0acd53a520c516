/*
 * Sends three requests as POSTs to relative paths, each carrying the player's unique id: appoint a
 * new leader and leave, leave, and disband. Each reply handler checks flags in a fixed order and
 * stops at the first match. IsTrue and IsFalse read a flag as a string and compare it with two
 * fixed codes, so a missing flag or any other value counts as neither. Only the success flag
 * clears the player's guild id, name and rank and shows a success dialog whose OK runs
 * cLeaveAlliance.LeftAlliance.
 */
using System.Collections.Generic;
using UnityEngine;

public class cLeaveAllianceServer : Singleton<cLeaveAllianceServer> {

    private string APPOINT_AND_LEAVE_URL = "guild_manage/appoint_and_leave";
    private string LEAVE_URL 	  = "guild_manage/leave";
    private string DISBAND_URL    = "guild_manage/disband";

	protected cLeaveAllianceServer(){}

    public void AppointAndLeaveAlliance (string memberName)
    {
        string cleanURL = APPOINT_AND_LEAVE_URL;

        Dictionary<string, string> dict = new Dictionary<string, string>();
        // The chosen member is sent by display name, alongside the player's own unique id.
        dict.Add("member_name", memberName);
        dict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(cleanURL, dict, AppointAndLeaveComplete,
            AppointAndLeaveError, kServer.REQUEST_TYPE.None, false);
    }

    /// <summary>
    /// Busy, not authorised, member-not-in-alliance and war-lock are all checked before the success
    /// flag, so any of them wins even if i497 is also set.
    /// </summary>
    private void AppointAndLeaveComplete (Dictionary<string, object> resDict)
    {
        if(IsTrue("i512", resDict)) {
            ShowDialog("KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG");
            return;
        }
        if(IsTrue("i503", resDict)) {
            ShowDialog("KEY_ERROR", "KEY_NOT_AUTHORISED");
            return;
        }
        if(IsTrue("i525", resDict) ) {
            ShowDialog("KEY_ERROR", "KEY_MEMBER_NOT_IN_ALLIANCE");
            return;
        }
        if(IsTrue("i580", resDict) ) {
            ShowDialog("KEY_ERROR", "KEY_ACTION_DISALLOWED_DURING_WAR");
            return;
        }
        // If i497 holds neither code, no branch runs and no dialog appears.
        if(IsFalse("i497", resDict)) {
            ShowDialog("KEY_ERROR", "KEY_NO_GUILD_FOUND");
        }
        else if(IsTrue("i497", resDict))
        {
            Singleton<SNSLoader>.Instance.Hide();
            // Clearing GuildId is what makes cAllianceEmbassy treat the player as no longer a
            // member, so its my-alliance close then routes to create-or-join.
            Singleton<cData>.Instance.PlayerData.GuildId = null;
            Singleton<cData>.Instance.PlayerData.GuildName = null;
            Singleton<cData>.Instance.PlayerData.GuildRank = 0;
            Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_LEAVE_SUCCESSFUL", cCommonDialog.dialogButtonType.Ok, Singleton<cLeaveAlliance>.Instance.LeftAlliance);
        }
    }

    private void AppointAndLeaveError ()
    {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }

    public void DisbandGuild () 
    {
        string cleanURL = DISBAND_URL;

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(cleanURL, dict, DisbandComplete,
            DisbandError, kServer.REQUEST_TYPE.None, false);
    }

    /// <summary>
    /// Same shape as the appoint reply with one extra check: i499 holding the false code is also
    /// reported as not authorised, before the war check.
    /// </summary>
    private void DisbandComplete (Dictionary<string, object> resDict)
    {
        if(IsTrue("i512", resDict)) {
            ShowDialog("KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG");
            return;
        }
        if(IsTrue("i503", resDict)) {
            ShowDialog("KEY_ERROR", "KEY_NOT_AUTHORISED");
            return;
        }
        if(IsFalse("i499", resDict)) {
            ShowDialog("KEY_ERROR", "KEY_NOT_AUTHORISED");
            return;
        }
        if(IsTrue("i580", resDict) ) {
            ShowDialog("KEY_ERROR", "KEY_ACTION_DISALLOWED_DURING_WAR");
            return;
        }
        if(IsFalse("i497", resDict)) {
            ShowDialog("KEY_SORRY", "KEY_NO_GUILD_FOUND");
        }
        else if(IsTrue("i497", resDict))
        {
            Singleton<SNSLoader>.Instance.Hide();
            Singleton<cData>.Instance.PlayerData.GuildId = null;
            Singleton<cData>.Instance.PlayerData.GuildName = null;
            Singleton<cData>.Instance.PlayerData.GuildRank = 0;
            // Disband success uses the same LeftAlliance callback as leaving, so the screens
            // unwind the same way.
            Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_DISBAND_SUCCESSFUL", cCommonDialog.dialogButtonType.Ok, Singleton<cLeaveAlliance>.Instance.LeftAlliance);
        }
    }

    private void DisbandError ()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ERROR", cCommonDialog.dialogButtonType.Ok, null);
    }

    
    public void LeaveAlliance () 
    {
        string cleanURL = LEAVE_URL;
       
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(cleanURL, dict, LeaveAllianceComplete,
            LeaveAllianceError, kServer.REQUEST_TYPE.None, false);
    }

    /// <summary>
    /// The checks mirror the appoint reply but use Sorry titles and a "not a member of any
    /// alliance" message.
    /// </summary>
    private void LeaveAllianceComplete (Dictionary<string, object> resDict)
    {
        if(IsTrue("i512", resDict)) {
            ShowDialog("KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG");
            return;
        }
        if(IsTrue("i503", resDict)) {
            ShowDialog("KEY_SORRY", "KEY_NOT_AUTHORISED");
            return;
        }
        if(IsTrue("i525", resDict) ) {
            ShowDialog("KEY_SORRY", "KEY_YOU_NOT_MEMBER_ANY_ALLIANCE");
            return;
        }
        if(IsTrue("i580", resDict) ) {
            ShowDialog("KEY_SORRY", "KEY_ACTION_DISALLOWED_DURING_WAR");
            return;
        }
        // When i526 is true the reply is ignored with no dialog, and the loader is hidden.
        if(IsTrue("i526", resDict)) {
            Singleton<SNSLoader>.Instance.Hide();
            return;
        }
        if(IsFalse("i497", resDict)) {
            ShowDialog("KEY_SORRY", "KEY_NO_GUILD_FOUND");
        }
        else if(IsTrue("i497", resDict))
        {
            Singleton<SNSLoader>.Instance.Hide();
            Singleton<cData>.Instance.PlayerData.GuildId = null;
            Singleton<cData>.Instance.PlayerData.GuildName = null;
            Singleton<cData>.Instance.PlayerData.GuildRank = 0;
            Singleton<cCommonDialog>.Instance.Show("KEY_LEAVE_ALLIANCE", "KEY_LEAVE_SUCCESSFUL", cCommonDialog.dialogButtonType.Ok, Singleton<cLeaveAlliance>.Instance.LeftAlliance);
        }
    }

    private void LeaveAllianceError ()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ERROR", cCommonDialog.dialogButtonType.Ok, null);
    }
    
    /// <summary>
    /// True only when the value under the key is exactly the string "5002"; a null or missing value
    /// gives false.
    /// </summary>
    private bool IsTrue (string key, Dictionary<string, object> dict)
    {
        string value = GenericHelper.GetString(key, dict);
        if(value!=null && value.Equals("5002")) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test against "5003", so a value can satisfy at most one of IsTrue and IsFalse.
    /// </summary>
    private bool IsFalse(string key, Dictionary<string, object> dict)
    {
        string value = GenericHelper.GetString(key, dict);
        if(value!=null && value.Equals("5003")) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the loader shown by the caller before showing the OK-only dialog, whose button has no
    /// callback.
    /// </summary>
    private void ShowDialog (string title, string text)
    {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(title, text, cCommonDialog.dialogButtonType.Ok, null);
    }
}
