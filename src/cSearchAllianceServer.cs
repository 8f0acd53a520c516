/*
 * Sends alliance searches and paged alliance-list requests to cServer and hands usable replies to
 * cSearchAlliances. A not-found reply, a busy reply or a request error shows a dialog instead.
 * Searches are POSTs carrying the name and the player's uid, while list pages are GETs with their
 * parameters built into the path. Each reply handler hides the SNSLoader before checking the
 * reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class cSearchAllianceServer : Singleton<cSearchAllianceServer>
{
    private const string SEARCH_ALLIANCE_STRING = "guild_info/search";
    private const string GET_ALLIANCE_LIST_STRING = "guild_info/get_list";

    public cSearchAllianceServer()
    {
    }

    public void SearchAlliances(string searchString)
    {
        string urlString = SEARCH_ALLIANCE_STRING;

        Dictionary<string, string> requestDict = new Dictionary<string, string>();
        requestDict.Add("guild_name", searchString);
        requestDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(urlString, requestDict, SearchAllianceComplete, SearchAllianceError);
    }
    private void SearchAllianceComplete(Dictionary<string, object> resDict)
    {
        Singleton<SNSLoader>.Instance.Hide();

        // On a not-found reply, cSearchAlliances receives no call at all.
        if (IsFalse("i497", resDict))  //"Guild not found" check
        {
            ShowDialog("KEY_SORRY", "KEY_NO_GUILD_FOUND");
            return;
        }

        // Only the i490 sub-dictionary is passed on, not the whole reply.
        Dictionary<string, object> allianceList = GenericHelper.GetDictionary("i490", resDict);
        Singleton<cSearchAlliances>.Instance.SearchAlliancesComplete(allianceList);
    }
    private void SearchAllianceError()
    {
        Singleton<SNSLoader>.Instance.Hide();
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }

    public void GetAllianceList(int pageNumber)
    {
        // Fixed at 0, so page 2 builds the path guild_info/get_list/<uid>/2/0.
        int searchListID = 0;
        string urlString = GET_ALLIANCE_LIST_STRING + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" +
            pageNumber + "/" + searchListID;
        Singleton<cServer>.Instance.SendGetRequest(urlString, GetAllianceListComplete, GetAllianceListError);
    }
    private void GetAllianceListComplete(Dictionary<string, object> resDict)
    {
        Singleton<SNSLoader>.Instance.Hide();

        if (IsTrue("i512", resDict))  // check if server is busy
        {
            ShowDialog("KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG");
            return;
        }

        // Unlike the search reply, the whole list reply goes to cSearchAlliances.
        Singleton<cSearchAlliances>.Instance.GetAllianceListComplete(resDict);
    }
    private void GetAllianceListError()
    {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }

    private void ShowDialog(string titleKey, string textKey)
    {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(titleKey, textKey, cCommonDialog.dialogButtonType.Ok, null);
    }
    /// <summary>
    /// Reads the key with no presence check, unlike IsTrue below. True only when the string is
    /// "5003".
    /// </summary>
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
    /// False for a missing key or for any value other than "5002".
    /// </summary>
    private bool IsTrue(string key, Dictionary<string, object> dict)
    {
        if (dict.ContainsKey(key))
        {
            string val = GenericHelper.GetString(key, dict);
            if (val != null && val.Equals("5002"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
}
