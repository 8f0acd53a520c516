/*
 * Fetches the player's quest progress for one zone and then opens its map. GetQuestData shows the
 * loader and sends a GET request with the complete and failed callbacks. GetQuestDataComplete
 * hides the loader, copies each returned quest's data into the matching QuestItems model and marks
 * each listed hub completed. It then calls cZone.LoadZoneMap. It sits between cZone.Open and the
 * zone or hub map becoming visible.
 */
using UnityEngine;
using System.Collections.Generic;


public class cZoneServer : Singleton <cZoneServer>
{
	const string USER_QUESTS_URL_STRING = "job/get_user_jobs/";
	
	protected cZoneServer(){}

	public void GetQuestData( int zoneID )	
	{
		Singleton<SNSLoader>.Instance.Show();
		
		// The path joins the constant, the player's unique id and the zone id with slashes, so
		// zone 7 ends in '/7'.
		string url = USER_QUESTS_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + zoneID.ToString();	// pass cUserID, ZoneID
		
		Singleton<cServer>.Instance.SendGetRequest( url,
		               					 			GetQuestDataComplete,
		               					 			GetQuestDataFailed,
		               					 			kServer.REQUEST_TYPE.None,
		               					 			false
												  );
	}
	
	public void GetQuestDataComplete( Dictionary<string,object> responseDict )
	{
		Singleton<SNSLoader>.Instance.Hide();
		
		string logMessage = GenericHelper.GetString( "i8", responseDict );
		
		// Only an i8 value equal to '5005' updates the models and loads the map; a missing or
		// different value stops after hiding the loader.
		if(logMessage != null && logMessage.Equals( "5005" ))
		{
			Dictionary<string,object> data = GenericHelper.GetDictionary("i3139", responseDict); // i3139 represents data
			
			if(data != null)
			{
				Dictionary<string,object> quests = GenericHelper.GetDictionary("i3152", data);	// i3152 represents list of quests
				// A missing quest list is skipped, as with
				// completedHubs.
				if(quests != null)
				foreach ( KeyValuePair<string,object> obj in quests )
				{
					// Response keys are looked up as keys of the QuestItems dictionary.
					mQuest currentQuest = GenericHelper.GetValue<string, mQuest>( Singleton<cData>.Instance.GameData.QuestItems, obj.Key );
					Dictionary<string,object> questData = obj.Value as Dictionary<string,object>;
					currentQuest.UpdateQuestData( questData );
				}
				
				Dictionary<string,object> completedHubs = GenericHelper.GetDictionary("i3151", data);	// i3151 represents list of completed hubs
				
				if(completedHubs != null)
				{
					foreach ( KeyValuePair<string,object> obj in completedHubs )
					{
						mHub currentHub = GenericHelper.GetValue<string, mHub>( Singleton<cData>.Instance.GameData.HubsItems, obj.Key );
						currentHub.UpdateIsHubCompleted(true);
					}
				}
			}
			
			Singleton<cZone>.Instance.LoadZoneMap();
		}
	}
	
	public void GetQuestDataFailed()
	{
	}
}
