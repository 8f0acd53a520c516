using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Requests about one alliance: its details and members (for the player's own alliance and for
/// another alliance's profile alike) and the request to join it.
/// </summary>
public class cAllianceInfoServer : Singleton<cAllianceInfoServer>
{
    /// <summary>
    /// Error callbacks here take the reply like the success ones; cServer's own error callback
    /// takes nothing, so the reply passed on is null.
    /// </summary>
    public delegate void CallBackErrorDelegate(Dictionary<string, object> resDict);

    /// <summary>
    /// Neither path is in the game's files; they are named beside the other alliance requests
    /// (guild_info/get_list, guild_requests/accept), with the uid and the alliance id as path
    /// segments as get_list has them.
    /// </summary>
    private const string GET_ALLIANCE_INFO_URL_STRING = "guild_info/get_guild_info";
    private const string JOIN_ALLIANCE_URL_STRING = "guild_requests/join";

    /// <summary>
    /// The error callback of the info request in flight; requests run one at a time through
    /// cServer's queue.
    /// </summary>
    private CallBackErrorDelegate allianceInfoError;

    protected cAllianceInfoServer()
    {

    }

    /// <summary>
    /// The reply is handed on as it is; each caller reads the alliance details ("i486") and the
    /// members ("i487") itself.
    /// </summary>
    public void GetAllianceInfo(string allianceId, cServer.CallBackSuccessDelegate onComplete, CallBackErrorDelegate onError)
    {
        allianceInfoError = onError;
        string urlString = GET_ALLIANCE_INFO_URL_STRING + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + allianceId;
        Singleton<cServer>.Instance.SendGetRequest(urlString, onComplete, GetAllianceInfoError);
    }
    private void GetAllianceInfoError()
    {
        allianceInfoError(null);
    }

    /// <summary>
    /// An open alliance takes the player in at once; for one that joins by request the message is
    /// sent to its leaders. The message is empty for an open alliance.
    /// </summary>
    public void JoinAlliance(string allianceId, string message)
    {
        Dictionary<string, string> requestDict = new Dictionary<string, string>();
        requestDict.Add("guild_id", allianceId);
        requestDict.Add("message", message);
        requestDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(JOIN_ALLIANCE_URL_STRING, requestDict, JoinAllianceComplete, JoinAllianceError);
    }
    /// <summary>
    /// The flags are checked in order and the first set one shows its dialog: busy, already in an
    /// alliance, alliance full ("5002" means set), then alliance gone ("5003"). They are the flags
    /// the inbox's accept reply uses for the same cases.
    /// </summary>
    private void JoinAllianceComplete(Dictionary<string, object> resDict)
    {
        if (IsTrue("i512", resDict))
        {
            ShowDialog("KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG");
            return;
        }

        if (IsTrue("i506", resDict))
        {
            ShowDialog("KEY_SORRY", "KEY_ALREADY_AN_ALLIANCE_MEMBER");
            return;
        }

        if (IsTrue("i517", resDict))
        {
            ShowDialog("KEY_SORRY", "KEY_ALLIANCE_FULL");
            return;
        }

        if (IsFalse("i497", resDict))
        {
            ShowDialog("KEY_SORRY", "KEY_ALLIANCE_DOES_NOT_EXIST");
            return;
        }

        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cAllianceInfo>.Instance.JoinAllianceComplete(resDict);
    }
    private void JoinAllianceError()
    {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }

    private bool IsTrue(string key, Dictionary<string, object> dict)
    {
        string val = GenericHelper.GetString(key, dict);
        if (val != null && val.Equals("5002"))
        {
            return true;
        }

        return false;
    }

    private bool IsFalse(string key, Dictionary<string, object> dict)
    {
        string val = GenericHelper.GetString(key, dict);
        if (val != null && val.Equals("5003"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides the loader before the dialog so the spinner does not stay over it.
    /// </summary>
    private void ShowDialog(string title, string text)
    {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(title, text, cCommonDialog.dialogButtonType.Ok, null);
    }
}
