/*
 * Sends a GET level-up request keyed by the game's unique id. On success it applies the response
 * to player and game data and passes the rewards to cLevelUp. Gem and skill point rewards are not
 * read from the response; they are the change in balances across UpdateUserData. Failures are only
 * logged.
 */
using DebugUtility;
using System.Collections.Generic;

public class cLevelUpServer : Singleton<cLevelUpServer>
{
    private const string LEVEL_UP_URL = "lu/f/";
	
	public void LevelUp()
	{
		string url = LEVEL_UP_URL + Singleton<cData>.Instance.GameData.UniqueId;
		
		Singleton<cServer>.Instance.SendGetRequest(url, LevelUpComplete, LevelUpFailed, kServer.REQUEST_TYPE.None, false);
	}
	
	public void LevelUpComplete(Dictionary<string, System.Object> responseDict)
	{
        //Record the number of gems and SP before the player levels up
        int initGemNum = Singleton<cData>.Instance.PlayerData.Gems;
        int initSPNum = Singleton<cData>.Instance.PlayerData.SkillPoints;
        Dictionary<string, System.Object> updateDict = GenericHelper.GetDictionary("i4", responseDict);
        Singleton<cData>.Instance.UpdateUserData(updateDict, false);
        // For example, 40 gems before and 55 after gives 15; any other gem change made by the
        // update is counted as well.
        int reward_gems = Singleton<cData>.Instance.PlayerData.Gems - initGemNum; //The number of gems the player gained
        int reward_SPs = Singleton<cData>.Instance.PlayerData.SkillPoints - initSPNum;
        mGameData gameData = Singleton<cData>.Instance.GameData;
        gameData.ExpCurrentLevel = GenericHelper.GetInt("i32", responseDict);
		gameData.ExpToNextLevel = GenericHelper.GetInt("i33", responseDict);
		gameData.MinimumBounty = GenericHelper.GetInt("i314", responseDict);
		gameData.SoldierPrice = GenericHelper.GetInt("i199", responseDict);
		// This must be read before FarmPlotLimit is overwritten below. With 4 plots and a new
		// limit of 5, gainedFarmPlots is 1; zero or less adds no farm plot entry.
		int currentFarmPlots = gameData.FarmPlotLimit;
		int newFarmPlots = GenericHelper.GetInt("i183", responseDict);
		int gainedFarmPlots = newFarmPlots - currentFarmPlots;
		gameData.FarmPlotLimit = newFarmPlots;
		gameData.FarmPlotNextLevel = GenericHelper.GetInt("i184", responseDict);
        // Game data is updated first because cLevelUp reads the new level and the catalogs.
        Singleton<cLevelUp>.Instance.LevelUpComplete(reward_gems, reward_SPs, gainedFarmPlots);
		Singleton<cGoals>.Instance.CreateFilteredActiveGoalsListToDisplay();
		Singleton<cHUD>.Instance.UpdateGoalsCountNotification();
	}
	
	public void LevelUpFailed()
	{
		Debug.LogError("LevelUp call failure.");
	}
}
