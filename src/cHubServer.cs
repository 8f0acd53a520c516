using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Sends one attempt of a quest (job) and applies the reply to the quest, the hub, the player's
/// heroes and data, then hands the rewards to the hub map.
/// 
/// The path and the reply's keys are not in the game's files. The path follows the job module's
/// other request ("job/get_user_jobs/" + user + "/" + zone). The reply keeps the shape of that
/// request's reply: "i3139" holds the job data, with the quest's progress in "i3152" (read by
/// mQuest.UpdateQuestData) and a hub completed by this attempt in "i3151". The rewards use the
/// keys the other replies use for the same things: "i22" gold and "i34" experience (as a battle's
/// win details), "i17" gems (as user data), "i3160" hero instances with their "i57" base id, "i57"
/// a catalogue item id, and "i4" the user data.
/// </summary>
public class cHubServer : Singleton <cHubServer>
{
	const string PERFORM_QUEST_URL_STRING = "job/perform_job/";
	
	private string questItemID;
	
	protected cHubServer(){}

	/// <summary>
	/// The hub map shows its own progress bar while the attempt is on its way, so no loader is
	/// shown.
	/// </summary>
	public void PerformQuest( string questID )
	{
		questItemID = questID;
		
		// The URL path is the user's unique ID followed by the quest ID.
		string url = PERFORM_QUEST_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + questID;
		
		Singleton<cServer>.Instance.SendGetRequest( url,
		               					 			PerformQuestComplete,
		               					 			PerformQuestFailed,
		               					 			kServer.REQUEST_TYPE.None,
		               					 			false
												  );
	}
	
	/// <summary>
	/// Reply:
	/// "i3139": {
	///     "i22": gold of this attempt, "i34": experience of this attempt,
	///     "i3152": { quest id: { "i3153": attempts, "i3154": completions,
	///                            on the attempt that completes the quest, its chest:
	///                            "i22": gold, "i3160": { hero instance id: hero } } },
	///     "i3151": { hub id: { "i17": gems, "i3160": { hero instance id: hero }, "i57": item id } }
	///               only when this attempt completed the hub },
	/// "i4": user data
	/// </summary>
	public void PerformQuestComplete( Dictionary<string,object> responseDict )
	{
		// The reply has arrived, so the next tap on the quest may start another attempt.
		Singleton<cHubHUD>.Instance.IsQuestAttemptCalculationInProgress = false;
		
		string logMessage = GenericHelper.GetString( "i8", responseDict );
		
		// Only a response code of "5005" is processed.
		if(logMessage != null && logMessage.Equals( "5005" ))
		{
			Dictionary<string,object> data = GenericHelper.GetDictionary("i3139", responseDict); // i3139 represents data
			
			int rewardGold = GenericHelper.GetInt("i22", data);
			int rewardExp = GenericHelper.GetInt("i34", data);
			
			Dictionary<string,object> quests = GenericHelper.GetDictionary("i3152", data);	// i3152 represents list of quests
			foreach ( KeyValuePair<string,object> obj in quests )
			{
				mQuest quest = GenericHelper.GetValue<string, mQuest>( Singleton<cData>.Instance.GameData.QuestItems, obj.Key );
				quest.UpdateQuestData( obj.Value as Dictionary<string,object> );
			}
			
			mQuest currentQuest = GenericHelper.GetValue<string, mQuest>( Singleton<cData>.Instance.GameData.QuestItems, questItemID );
			
			// The chest of a completed quest holds a hero or gold.
			Dictionary<string,object> questData = GenericHelper.GetDictionary(questItemID, quests);
			mHero rewardHero = AddRewardHero( GenericHelper.GetDictionary("i3160", questData) );
			int chestRewardGold = Mathf.Max( 0, GenericHelper.GetInt("i22", questData) );	// -1, not sent, is no gold
			
			// A hub completed by this attempt comes with its own rewards.
			bool isHubCompleted = false;
			int hubCompletionGems = 0;
			mHero hubCompletionHero = null;
			mIsoObjectExt hubCompletionItem = null;
			
			Dictionary<string,object> completedHubs = GenericHelper.GetDictionary("i3151", data);	// i3151 represents list of completed hubs
			if(completedHubs != null)
			{
				foreach ( KeyValuePair<string,object> obj in completedHubs )
				{
					mHub hub = GenericHelper.GetValue<string, mHub>( Singleton<cData>.Instance.GameData.HubsItems, obj.Key );
					hub.UpdateIsHubCompleted(true);
					
					if(hub.ItemID == currentQuest.HubID)
					{
						isHubCompleted = true;
						
						Dictionary<string,object> hubRewards = obj.Value as Dictionary<string,object>;
						hubCompletionGems = Mathf.Max( 0, GenericHelper.GetInt("i17", hubRewards) );
						hubCompletionHero = AddRewardHero( GenericHelper.GetDictionary("i3160", hubRewards) );
						
						int itemID = GenericHelper.GetInt("i57", hubRewards);
						if(itemID > 0)
						{
							hubCompletionItem = new mIsoObjectExt( GenericHelper.GetDictionary(itemID.ToString(), Singleton<cData>.Instance.GameData.LiveCatalogDictionary), itemID );
						}
					}
				}
			}
			
			Dictionary<string,object> userData = GenericHelper.GetDictionary("i4", responseDict);
			
			Singleton<cHubMapPanel>.Instance.UpdateHubMap( chestRewardGold, rewardGold, rewardExp,
			                                               rewardHero != null, rewardHero, userData,
			                                               isHubCompleted, hubCompletionGems, hubCompletionHero, hubCompletionItem );
			
			Singleton<cHubMapPanel>.Instance.UpdateHubCompletionGoal( currentQuest.HubID, isHubCompleted );
		}
	}
	
	/// <summary>
	/// A failed request leaves the error dialog to the server's error handling; the next tap may
	/// try again.
	/// </summary>
	public void PerformQuestFailed()
	{
		Singleton<cHubHUD>.Instance.IsQuestAttemptCalculationInProgress = false;
	}
	
	/// <summary>
	/// Makes the first hero of a rewarded hero list ("i3160") and adds it to the player's heroes;
	/// null when no hero was rewarded.
	/// </summary>
	private mHero AddRewardHero( Dictionary<string,object> heroes )
	{
		if(heroes == null)
		{
			return null;
		}
		
		foreach ( KeyValuePair<string,object> obj in heroes )
		{
			Dictionary<string,object> heroData = obj.Value as Dictionary<string,object>;
			int heroID = GenericHelper.GetInt("i57", heroData);
			mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>( Singleton<cData>.Instance.GameData.HeroBaseItems, heroID.ToString() );
			
			mHero hero = new mHero( heroData, heroBase, obj.Key );
			Singleton<cData>.Instance.PlayerData.HeroDictionary.Add( obj.Key, hero );
			return hero;
		}
		
		return null;
	}
}
