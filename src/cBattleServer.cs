/*
 * Starts a battle against a named player by posting the target name and the player's unique id,
 * then opens the battle from the server reply and applies any user data it carries. After the
 * battle, the result is submitted as a GET request carrying a step count. cBattle.isBattleActive
 * is set before the first request and cleared when either request fails or when submission
 * completes. SubmitBattleResults reads cBattle.battleData, so it belongs after a battle has been
 * opened.
 */
using System.Collections.Generic;

public class cBattleServer : Singleton<cBattleServer>
{
	const string PERFORM_BATTLE_URL = "battle/perform_battle";
	const string PERFORM_TUTORIAL_BATTLE_URL = "battle_tutorial/perform_battle";
	const string SUBMIT_BATTLE_URL = "battle/submit_battle";

	// BATTLE
	protected cBattleServer()
	{
	}
	/// <summary>
	/// Marks the target as attacked if it is in the raids list, then sets the active flag and shows
	/// the loader before the request is sent.
	/// </summary>
	public void DoBattleWithPlayer(string targetUser)
	{
		if (Singleton<cRaids>.Instance.RaidsListDict != null && Singleton<cRaids>.Instance.RaidsListDict.ContainsKey(targetUser))
		{
			Singleton<cRaids>.Instance.RaidsListDict[targetUser].IsAttacked = true;
		}

		Singleton<cBattle>.Instance.isBattleActive = true;

		// In debug mode, a name typed into the dev panel replaces the target unless the panel
		// still holds the placeholder "enter name", compared in any casing.
		if (Singleton<cDevFunctionalityPanel>.Instance.debugMode && !Singleton<cDevFunctionalityPanel>.Instance.playerToAttackName.ToLower().Equals("enter name"))
			targetUser = Singleton<cDevFunctionalityPanel>.Instance.playerToAttackName;

		Singleton<SNSLoader>.Instance.Show();
		string start_wave = "5010";
		string url = Singleton<cTutorial>.Instance.IsTutorialMode() ? PERFORM_TUTORIAL_BATTLE_URL : PERFORM_BATTLE_URL;

		Dictionary<string, string> postParams = new Dictionary<string, string>();
		postParams.Add("player_name", targetUser);
		postParams.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		// For example, outside tutorial mode this gives "battle/perform_battle/5010/5003".
		string param = url + "/" + start_wave + "/5003";

		Singleton<cServer>.Instance.SendPostRequest(param, postParams, DoBattleWithPlayerComplete, DoBattleWithPlayerFailed, kServer.REQUEST_TYPE.None, false);
	}
	public void DoBattleWithPlayerComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cBattle>.Instance.CloseRespectiveViewBeforeBattle();
		// The nested battle payload opens the battle, and user data nested inside that same
		// payload is applied afterwards.
		Dictionary<string, object> dict = GenericHelper.GetDictionary("i3133", responseDict);
		Singleton<cBattle>.Instance.Open(dict);

		Dictionary<string, object> userDict = GenericHelper.GetDictionary("i4", dict);
		if (userDict != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userDict, true);  
		}
	}
	public void DoBattleWithPlayerFailed()
	{
		Singleton<cBattle>.Instance.isBattleActive = false;
	}

	public void SubmitBattleResults(string battleUID, int numOfSteps)
	{
		// Caps the step count at the number of recorded steps, so 12 requested with 10 recorded
		// sends 10.
		if (numOfSteps > Singleton<cBattle>.Instance.battleData.BattleSteps.Count)
			numOfSteps = Singleton<cBattle>.Instance.battleData.BattleSteps.Count;

		string param = "battle/submit_battle/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + battleUID + "/" + numOfSteps;
		Singleton<cServer>.Instance.SendGetRequest(param, SubmitBattleComplete, SubmitBattleFailed, kServer.REQUEST_TYPE.None, true);
	}
	public void SubmitBattleComplete(Dictionary<string, object> responseDict)
	{
		Dictionary<string, object> dict = GenericHelper.GetDictionary("i3181", responseDict);
		Singleton<cBattleView>.Instance.ShowBattleEndDialogComplete();

		Dictionary<string, object> userDict = GenericHelper.GetDictionary("i4", dict);
		if (userDict != null)
			Singleton<cData>.Instance.UpdateUserData(userDict, false);
		Singleton<cBattle>.Instance.isBattleActive = false;
	}
	/// <summary>
	/// Clears the active flag, as the success path does.
	/// </summary>
	public void SubmitBattleFailed()
	{
		Singleton<cBattle>.Instance.isBattleActive = false;
	}
}
