/*
 * Sends the server requests behind the stats menu: a total attack/defense lookup, assigning skill
 * points and resetting skill points. Each request is a GET path made of a route constant, the
 * player's UniqueId and any arguments, sent through cServer with a success and an error callback.
 * Responses update cData from the nested user dictionary and call back into cPlayerStats. The
 * loader spinner is hidden on each completion path, either here or in cPlayerStats.
 */
using System.Collections.Generic;

public class cPlayerStatsServer: Singleton<cPlayerStatsServer>
{
	
	const string TOTAL_ATK_DEF_URL_STRING = "player_stats/f/";
	const string ASSIGN_SKILL_POINTS_STRING = "sk/f/";
	const string RESET_SKILL_POINTS_STRING = "sr/f/";
	
	protected cPlayerStatsServer ()
	{
	}
	
	public void GetTotalAtkDef()
	{
		Singleton<SNSLoader>.Instance.Show();
		
		string totalAtkDefUrlString = TOTAL_ATK_DEF_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
		
		Singleton<cServer>.Instance.SendGetRequest(totalAtkDefUrlString, GetTotalAtkDefComplete, GetTotalAtkDefError, kServer.REQUEST_TYPE.None, false);
	}
	
	private void GetTotalAtkDefComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		string status =  GenericHelper.GetString("i8", responseDict);
		
		// Only this status forwards to cPlayerStats. Any other status ends after the loader is
		// hidden.
		if(status.Equals("5005"))
		{
			Singleton<cPlayerStats>.Instance.GetTotalAtkDefComplete(responseDict);
		}
	}
	
	private void GetTotalAtkDefError()
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cPlayerStats>.Instance.TotalAtkDefFail();
	}
	
	public void AssignSkillPoints(int attackPoints, int defensePoints, int staminaPoints, int energyPoints)
	{
		// Segments follow the order attack, defense, stamina, energy. For example 3, 1, 0, 2 gives
		// the route, then the id, then "/3/1/0/2".
		string assignSkillPointsUrlString = ASSIGN_SKILL_POINTS_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + attackPoints + "/" + defensePoints + "/" + staminaPoints + "/" + energyPoints;
		
		Singleton<cServer>.Instance.SendGetRequest(assignSkillPointsUrlString, AssignSkillPointsResponse, AssignSkillPointsError, kServer.REQUEST_TYPE.None, false);
	}
	
	private void AssignSkillPointsResponse(Dictionary<string, object> responseDict)
	{
		Dictionary<string,object> userDic = GenericHelper.GetDictionary("i4", responseDict);
		// User data is updated before cPlayerStats is notified, so the labels refreshed there read
		// the new values.
		Singleton<cData>.Instance.UpdateUserData(userDic, true);
		
		int oldMaxStamina = GenericHelper.GetInt("i13", userDic);
		
		Singleton<cPlayerStats>.Instance.ServerChangeSkillsResponse();
	}
	
	private void AssignSkillPointsError()
	{
		Singleton<SNSLoader>.Instance.Hide();
		
		Singleton<cCommonDialog>.Instance.Show("KEY_FAILED", "KEY_SORRY", cCommonDialog.dialogButtonType.Ok, null);
	}
	
	public void ResetSkillPoints()
	{
		string resetSkillPointsUrlString = RESET_SKILL_POINTS_STRING + Singleton<cData>.Instance.GameData.UniqueId;	
		
		Singleton<cServer>.Instance.SendGetRequest(resetSkillPointsUrlString, ResetSkillPointsResponse, ResetSkillPointsError, kServer.REQUEST_TYPE.None, false);
	}
	
	private void ResetSkillPointsResponse(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		
		// A null response only hides the loader. ReallocationComplete is not called, so the menu
		// keeps its previous state.
		if(responseDict != null)
		{
			Dictionary<string,object> userDic = GenericHelper.GetDictionary("i4", responseDict);
			Singleton<cData>.Instance.UpdateUserData(userDic, true);
			
			int oldMaxStamina = GenericHelper.GetInt("i13", userDic);				
			
			int remainingSkillPoints = GenericHelper.GetInt("i691", responseDict);
			
			// The server's remaining count is stored only when the current value is -1 or higher.
			// A lower current value is left as it is.
			if(Singleton<cData>.Instance.PlayerData.RemainingSkillPoints > -1)
			{
				Singleton<cData>.Instance.PlayerData.RemainingSkillPoints = remainingSkillPoints;
			}
			
			// Passes only the nested user dictionary, not the full response.
			Singleton<cPlayerStats>.Instance.ReallocationComplete(userDic);
		}
	}
	
	private void ResetSkillPointsError()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}
}
