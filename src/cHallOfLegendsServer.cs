/*
 * Builds the leaderboard and opponent champions requests, sends them through cServer, and turns
 * each reply into a call on cHallOfLegends. GET URLs end with the player's UniqueId, and the
 * player leaderboard URL also ends with the type string. The champions request is a POST carrying
 * player_name and uid. Response handlers pick fields out of the reply dictionary and send missing
 * data to the same error methods a failed request uses.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

public class cHallOfLegendsServer : Singleton<cHallOfLegendsServer>
{

    private const string GET_GUILD_LIST_URL_STRING = "guild_info/get_guild_list_lb/";
    private const string GET_LEADERBOARDS_URL_STRING = "lb/f/";
    private const string GET_OPPONENT_CHAMPIONS_URL_STRING = "opponent/opponent_champions/";
    
    public void GetAllianceLeaderBoardList()
    {
        string url = GET_GUILD_LIST_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
        Singleton<cServer>.Instance.SendGetRequest(url, GetAllianceLBComplete, GetAllianceLBError);
    }
    /// <summary>
    /// Hides the loader before any check, so every reply path, including busy and error, leaves it
    /// hidden.
    /// </summary>
    private void GetAllianceLBComplete(Dictionary<string, object> responseDict)
    {
        Singleton<SNSLoader>.Instance.Hide();

        string isPopUp = null;
        // The value "5002" under "i512" shows the server busy dialog and stops. cHallOfLegends is
        // not called, so the grid stays empty and no no alliance label appears.
        if (responseDict.ContainsKey("i512"))
        {
            isPopUp = GenericHelper.GetString("i512", responseDict);
            if (isPopUp.Equals("5002"))
            {
                Singleton<cCommonDialog>.Instance.Show("KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG", cCommonDialog.dialogButtonType.Ok, null);
                return;
            }
        }

        // A null from GetDictionary is handled as an error, which shows the no alliances label.
        Dictionary<string, object> guildDictionary = GenericHelper.GetDictionary("i490", responseDict);
        if (guildDictionary != null)
        {
            Singleton<cHallOfLegends>.Instance.GetAllianceLBComplete(guildDictionary);
        }
        else
        {
            GetAllianceLBError();
        }
    }

    private void GetAllianceLBError()
    {
        Singleton<cHallOfLegends>.Instance.GetAllianceLBError();
    }

    public void GetPlayerHonorLeaderBoardList(string leaderboardType = "i3245")
    {
        // For example, UniqueId "u1" with the default type gives "lb/f/u1/i3245".
        string url = GET_LEADERBOARDS_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + leaderboardType;
        Singleton<cServer>.Instance.SendGetRequest(url, GetPlayerLBComplete, GetPlayerLBError);
    }

    private void GetPlayerLBComplete(Dictionary<string, object> responseDict)
    {
        List<object> playersList = GenericHelper.GetList("i322", responseDict);
        // A missing player list is treated the same as a request error, and the user data is not
        // updated.
        if (playersList == null)
        {
            GetPlayerLBError();
            return;
        }
        Singleton<cHallOfLegends>.Instance.GetPlayerLBComplete(playersList);
        // The player's own details, when present, update the user data after the cells are built.
        Dictionary<string, object> myDetails = GenericHelper.GetDictionary("i4", responseDict);
        if (myDetails != null)
            Singleton<cData>.Instance.UpdateUserData(myDetails, true);
    }

    private void GetPlayerLBError()
    {
        Singleton<cHallOfLegends>.Instance.GetPlayerLBError();
    }


    public void GetOpponentChampions(string opponentName)
    {
        string url = GET_OPPONENT_CHAMPIONS_URL_STRING;
        Dictionary<string, string> postdata = new Dictionary<string, string>();
        postdata.Add("player_name", opponentName);
        postdata.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
        // Both outcomes return to cHallOfLegends: a reply goes to ShowOpponentChampions, and a
        // failed request goes to the error dialog.
        Singleton<cServer>.Instance.SendPostRequest(url, postdata, GetOpponentChampionsResponse, GetOpponentChampionsFailed);
    }

    private void GetOpponentChampionsResponse(Dictionary<string, object> resDict)
    {
        Singleton<cHallOfLegends>.Instance.ShowOpponentChampions(resDict);
    }

    private void GetOpponentChampionsFailed()
    {
        Singleton<cHallOfLegends>.Instance.ShowErrorViewOpponentChampionsCall();
    }
}
