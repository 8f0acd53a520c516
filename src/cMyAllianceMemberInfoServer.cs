/*
 * Sends member-management requests through cServer and turns the responses into dialogs. Promote
 * and demote share one endpoint and one response handler: the change is sent as flag "5002" or
 * "5003", and the success message to run is kept in callBackDelegate with the member name in
 * allianceMemberName. Those two fields hold one pending change at a time, so a second change sent
 * before the first returns replaces them. Response flags are compared against "5002" by IsTrue and
 * "5003" by IsFalse; any other value, including a missing key, counts as neither.
 */
using UnityEngine; using DebugUtility; using System; using System.Reflection; using System.IO;
using System.Collections.Generic;

public class cMyAllianceMemberInfoServer : Singleton<cMyAllianceMemberInfoServer> {
    
    protected cMyAllianceMemberInfoServer() {}

    private const string PROMOTE_OR_DEMOTE_MEMBER_STRING = "guild_manage/promote_vp";
    private const string KICK_PLAYER_STRING = "guild_manage/kick";
    private const string GET_ATK_DEF_STRING = "player_stats/get_player_stats_by_username";

    private delegate void ServerCallCompleteCallBack();
    private ServerCallCompleteCallBack callBackDelegate;
    /// <summary>
    /// Read by the success handlers to name the member, then cleared.
    /// </summary>
    private string allianceMemberName;

    public void PromotePlayer(string playerName) {
        allianceMemberName = playerName;
        // Set before the request so ChangePlayerRankComplete finds it; it is non-null there
        // because ChangePlayerRank is only called after one of these assignments.
        callBackDelegate = new ServerCallCompleteCallBack(PromotePlayerComplete);
        ChangePlayerRank(playerName, "5002");

    }

    public void DemotePlayer(string playerName) {
        allianceMemberName = playerName;
        callBackDelegate = new ServerCallCompleteCallBack(DemotePlayerComplete);
        ChangePlayerRank(playerName, "5003");
    }

    private void PromotePlayerComplete() {
        // FMT_NAME in the localized text is replaced by the stored member name.
        string description = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_FMT_NAME_HAS_BEEN_PROMOTED", CreateFormatDictionaryForIdentifier("FMT_NAME", allianceMemberName));
        string title = Singleton<cLocale>.Instance.GetString("KEY_PROMOTED");
        allianceMemberName = null;
        // Pressing OK closes the member popup and reloads the alliance screen via
        // PromoteOrDemoteComplete.
        Singleton<cCommonDialog>.Instance.ShowText(title,description,cCommonDialog.dialogButtonType.Ok, Singleton<cMyAllianceMemberInfoDialog>.Instance.PromoteOrDemoteComplete);
    }

    private void DemotePlayerComplete() {
        string description = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_FMT_NAME_HAS_BEEN_DEMOTED", CreateFormatDictionaryForIdentifier("FMT_NAME", allianceMemberName));
        string title = Singleton<cLocale>.Instance.GetString("KEY_DEMOTED");
        allianceMemberName = null;
        Singleton<cCommonDialog>.Instance.ShowText(title,description,cCommonDialog.dialogButtonType.Ok, Singleton<cMyAllianceMemberInfoDialog>.Instance.PromoteOrDemoteComplete);
    }

    // This gets player attack and defense score by name
    public void GetPlayerAtkDef(string playerName) {
        Singleton<SNSLoader>.Instance.Show();
        string urlString = GET_ATK_DEF_STRING;

        Dictionary<string,string> data = new Dictionary<string, string>();
        data.Add("uid",Singleton<cData>.Instance.GameData.UniqueId);
        data.Add("player_name",playerName);

        Singleton<cServer>.Instance.SendPostRequest(urlString,data,GetPlayerAtkDefComplete,GetPlayerAtkDefError,kServer.REQUEST_TYPE.None,false);
    }

    private void GetPlayerAtkDefComplete(Dictionary<string,object> resDict) {
        Singleton<SNSLoader>.Instance.Hide();
        // Forwards the whole response; SetMemberAtkAndDef ignores it if the popup has closed.
        Singleton<cMyAllianceMemberInfoDialog>.Instance.SetMemberAtkAndDef(resDict);
    }

    private void GetPlayerAtkDefError() {
        // On failure the popup keeps the scores taken from the cached member data.
        Singleton<SNSLoader>.Instance.Hide();
        //do nothing, not vital data.
    }

    /// <summary>
    /// Shows no loader itself; PromoteMember and DemoteMember show it before calling in.
    /// </summary>
    private void ChangePlayerRank(string playerName, string promoteFlag) {

        string urlString = PROMOTE_OR_DEMOTE_MEMBER_STRING;

        Dictionary<string,string> data = new Dictionary<string, string>();
        data.Add("member_name", playerName);
        data.Add("promote",promoteFlag);
        data.Add("uid",Singleton<cData>.Instance.GameData.UniqueId);
        Singleton<cServer>.Instance.SendPostRequest(urlString,data,ChangePlayerRankComplete,ChangePlayerRankError,kServer.REQUEST_TYPE.None,false);
    }

    private void ChangePlayerRankComplete(Dictionary<string,object> resDict) {
        Singleton<SNSLoader>.Instance.Hide();

        // Checked in order, first match wins: busy, already in rank, not in alliance, VPs full,
        // then i497. The success callback runs only when i497 is "5002" and none of the earlier
        // flags is; if i497 is missing or another value, nothing is shown beyond the hidden
        // loader. For example i533 "5002" with i497 "5002" shows the VPs-full dialog, not success.
        if (IsTrue("i512",resDict)) {
            // Server busy
            Singleton<cCommonDialog>.Instance.Show("KEY_SERVER_BUSY","KEY_SERVER_BUSY_LONG",
                                                   cCommonDialog.dialogButtonType.Ok,null);
        } else if (IsTrue("i528", resDict)) {
            // Player is already in required rank / title. Should also never come to this.
            Singleton<cMyAllianceMemberInfoDialog>.Instance.ShowDialogPLayerIsAlreadyVP();
        } else if (IsTrue("i525",resDict)) {
            // this should not come since we are not getting complete player list with attack def, rather we are getting individual calls with attack def to it.
            Singleton<cCommonDialog>.Instance.Show("KEY_SORRY","KEY_MEMBER_NOT_IN_ALLIANCE",cCommonDialog.dialogButtonType.Ok,null);
        } else if (IsTrue("i533",resDict)) {
            Singleton<cMyAllianceMemberInfoDialog>.Instance.ShowDialogAllianceVPsFull();
        } else if (IsFalse("i497",resDict)) {
            Singleton<cCommonDialog>.Instance.Show("KEY_SORRY","KEY_ALLIANCE_DOES_NOT_EXIST",cCommonDialog.dialogButtonType.Ok,null);
        } else if (IsTrue("i497",resDict)) {
            // Runs PromotePlayerComplete or DemotePlayerComplete, whichever was stored last.
            callBackDelegate();
        }
    }

    private void ChangePlayerRankError() {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show("KEY_ERROR","KEY_SORRY",
                                               cCommonDialog.dialogButtonType.Ok,null);
    }

    /// <summary>
    /// Shows no loader itself; KickMember shows it first.
    /// </summary>
    public void KickPlayer(string playerName) {

        string urlString = KICK_PLAYER_STRING;

        Dictionary<string,string> data = new Dictionary<string, string>();
        data.Add("member_name", playerName);
        data.Add("uid",Singleton<cData>.Instance.GameData.UniqueId);
        Singleton<cServer>.Instance.SendPostRequest(urlString,data,KickPlayerComplete,KickPlayerError,kServer.REQUEST_TYPE.None,false);
    }

    private void KickPlayerComplete(Dictionary<string,object> resDict) {
        Singleton<SNSLoader>.Instance.Hide();
        // Checked in order: busy, disallowed during war, not authorised, then not in alliance
        // (i525 "5002" or i499 "5003"). Anything else counts as success, so a response with none
        // of these flags, even without i499, reaches the success dialog.
        if (IsTrue("i512",resDict)) {
            ShowDialog("KEY_SERVER_BUSY","KEY_SERVER_BUSY_LONG");

        } else if (IsTrue("i580",resDict)) {
            // action disallowed bcoz prep done.

            ShowDialog("KEY_SORRY","KEY_ACTION_DISALLOWED_DURING_WAR");

        } else if (IsTrue("i503",resDict)) {
            // this is like saying your not rank bounty master.
            // should never come here, bcoz we are not showing kick button when WarStatus.War
            ShowDialog("KEY_SORRY","KEY_NOT_AUTHORISED");

        } else if (IsTrue("i525",resDict) || IsFalse("i499",resDict)) {
            // Member not in alliance, but I don't think this error gonna occur unless it was some bad guy hack.
            // whatever player show them dialog.
            ShowDialog("KEY_SORRY","KEY_MEMBER_NOT_IN_ALLIANCE");
        } else {
            // Pressing OK runs KickComplete, which closes the popup and reloads the alliance
            // screen.
            Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS","KEY_KICK_DONE", cCommonDialog.dialogButtonType.Ok,
                                                    Singleton<cMyAllianceMemberInfoDialog>.Instance.KickComplete);
        }
    }

    private void KickPlayerError() {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_SORRY", cCommonDialog.dialogButtonType.Ok, null);
    }

    // utility methods
    private bool IsTrue(string key, Dictionary<string,object> dict) {
        // Only the exact string "5002" is true; null or any other value is false.
        string flag = GenericHelper.GetString(key,dict);
        if (flag != null && flag.Equals("5002")) {
            return true;
        }

        return false;
    }

    private bool IsFalse(string key, Dictionary<string,object> dict) {
        // Only "5003" counts, so a missing key is neither true nor false.
        string flag = GenericHelper.GetString(key,dict);
        if (flag != null && flag.Equals("5003")) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a single-entry placeholder map for cLocale.GetStringWithFormat.
    /// </summary>
    private Dictionary<string,string> CreateFormatDictionaryForIdentifier(string identifier, string toReplaceIdentifier) {
        Dictionary<string,string> formatDic = new Dictionary<string, string>();
        formatDic.Add(identifier,toReplaceIdentifier);
        return formatDic;
    }

    private void ShowDialog(string titleKey, string textKey) {
        // Hides the loader again so each error path leaves it hidden.
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(titleKey, textKey, cCommonDialog.dialogButtonType.Ok, null);
    }
}
