/*
 * Runs a once-per-second game loop while GameData.StartGameTicker is set. Each tick advances the
 * game clock from the last server sync. It then counts down separate timers for flushing world
 * edits, polling the server and fetching chat, and ticks the world and HUD. Server polls and chat
 * fetches wait while a battle is active and fire on the first tick after it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class cGameTick : Singleton<cGameTick>{

	private bool adsLoaded = false;
	private float startTime = 0f;
	private int startGDTime = 0; 
	private int chatPollInterval;

	private static int EDIT_COMMAND_INTERVAL = 30 ;



	private static int SESSION_EXPIRED_INTERVAL = 356;
	/// <summary>
	/// Read from game data once, when static fields initialize; later changes to the intervals are
	/// not picked up.
	/// </summary>
	private static int CHAT_MESSAGE_INTERVAL = Singleton<cData>.Instance.GameData.ChatPollInterval;
	private static int POLL_INTERVAL = Singleton<cData>.Instance.GameData.ServerPollInterval;

	private int tickCounter;
	private int editCallCounter;

	private int chatMessageTick;
	private int pollTick;


	public cGameTick(){
		
		startGDTime = 0;
		
		tickCounter = EDIT_COMMAND_INTERVAL;
		editCallCounter =  EDIT_COMMAND_INTERVAL;
		
		chatMessageTick = CHAT_MESSAGE_INTERVAL;

		// Starting at zero makes the first tick poll the server at once unless a battle is
		// running.
		pollTick =0 ;
		
	}

	public void ResetChatTicker(){
		chatMessageTick = CHAT_MESSAGE_INTERVAL;
	}

	public void StartTicker()
	{
		StartCoroutine(TickCoroutine());
	}

	IEnumerator TickCoroutine()
	{
		while (true) 
		{
			Tick();	

			yield return new WaitForSeconds(1f);
		}
	}
	
	private void Tick(){
		
		mGameData tmpGameData = Singleton<cData>.Instance.GameData;
		
		if(tmpGameData.StartGameTicker){

			var systemTime = ( System.DateTime.UtcNow - new System.DateTime(1970,1,1)).TotalSeconds;

			if( tmpGameData.IsTestMode ) {
				tmpGameData.GameTimer = (int)( systemTime );				
			}
			else{
				// Example: synced at server time 1000 and local time 5000, a local time of 5030
				// gives a GameTimer of 1030.
				int localTimeOffset = (int)systemTime - tmpGameData.GameLocalTimeAtSync;

				tmpGameData.GameTimer =  tmpGameData.GameServerTimeAtSync + localTimeOffset;
			}
			
			// decrement tick counters every second
			tickCounter--;
			editCallCounter -= 1;
			
			chatMessageTick -= 1;

			pollTick -= 1;
				
			cIso tmpIso = Singleton<cIso> .Instance;
			Dictionary< string , object> batchEdits =  tmpIso.updateObjectsDictionary ;
			
			// Every 30 ticks, edits are sent if cIso holds pending edits outside spy and test
			// mode, or if stored edits exist in any mode.
			if(editCallCounter <= 0)
			{				
				// Check to see if our dictionary has any entries	
				if((!tmpGameData.IsSpyMode && !tmpGameData.IsTestMode && batchEdits != null && batchEdits.Count > 0) ||
				   ( tmpGameData.IsoEditedObjects != null && tmpGameData.IsoEditedObjects.Count > 0 ) )
				{		
					tmpIso.EditPlistWithObject();	
				}	

				editCallCounter = EDIT_COMMAND_INTERVAL;
			}
			
			cBattle tmpBattle = Singleton<cBattle> .Instance;
			
			if(pollTick <= 0 && !tmpBattle.isBattleActive)
			{
				Singleton<cPoller>.Instance .PollServer();
				// reset poll server ticker
				pollTick = POLL_INTERVAL;
			}


			if(chatMessageTick <= 0 && !tmpBattle.isBattleActive ) 
			{
				
				Singleton<cChat>.Instance.GetMessage(false);
				
				// reset minute call ticker
				ResetChatTicker();
			}				
			
			tmpIso.Tick();
			Singleton<cHUD>.Instance.Tick();
			
			// any dominion game running , change to dominion class
			if(Singleton<cDominion>.Instance.isOpen)
			{
				
				// While dominion is open, each tick with an empty server queue reloads the world.
				ServerCommandExists();
			}			
		}
		
	}
	
	private void ServerCommandExists(){		
		if(Singleton<cData>.Instance.GameData.ServerQueue.Count == 0){
			Singleton<cDominion>.Instance.RemoveWaitViewAndLoadWorld();
		}
	}

}
