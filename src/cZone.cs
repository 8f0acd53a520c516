using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that holds the current zone and its hubs, and routes between the zone view, the hub
/// map and the continent.
/// </summary>
public class cZone : Singleton <cZone>
{
	mZone currentZone = null;
	
	List<mHub> zoneSpecificHubs = null;
	
	protected cZone(){}

	public void Open( mZone zone )
	{
		currentZone = zone;
		
		LoadZoneSpecificHubs();
		
		// The view opens only after the quest data request completes; see cZoneServer.
		Singleton<cZoneServer>.Instance.GetQuestData( currentZone.ItemID );
	}
	
	public void OpenZoneView()
	{
		Singleton<cZoneView>.Instance.Open();
	}
	
	public void LoadZoneMap()
	{
		// Tutorial mode or a previously opened hub map goes straight to the saved hub and skips
		// the zone view.
		if( Singleton<cTutorial>.Instance.IsTutorialMode() || Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously )
		{
			OpenHub( Singleton<cPlayerPrefs>.Instance.CurrentHub );
		}
		else
		{
			OpenZoneView();
			
			Singleton<cContinent>.Instance.CloseContinentView();
		}
	}
	
	public void Close()
	{
		CloseZoneView();	// will destroy the prefab
		
		Singleton<cAudio>.Instance.PlayBgmIsomap();
		
		// Resets saved navigation so the next launch does not resume inside this zone.
		Singleton<cPlayerPrefs>.Instance.CurrentHub = 0;
		Singleton<cPlayerPrefs>.Instance.CurrentZone = 0;
		Singleton<cPlayerPrefs>.Instance.CurrentContinent = 0;
		Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = false;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		
		ClearZoneDataModels();
		
		Singleton<cContinent>.Instance.ClearContinentDataModels();
	}
	
	public void ClearZoneDataModels()	// to be called when going back to continent
	{
		currentZone = null;
		
		zoneSpecificHubs = null;
		
		GenericHelper.FreeMemory();		// destroy the unused assets because we are going to a different zone
	}
	
	public void CloseZoneView()
	{
		Singleton<cZoneView>.Instance.Close();
	}
	
	public void Back()
	{
		Singleton<cZoneView>.Instance.Close();
		Singleton<cContinent>.Instance.OpenContinentView();
	}
	
	public void OpenHub( int hubTapped )
	{
		// hubTapped is an index into zoneSpecificHubs, not a hub ItemID.
		mHub hubToOpen = zoneSpecificHubs[ hubTapped ];
		
		foreach( mHub hub in zoneSpecificHubs )
		{
			// A hub whose parent is not completed stays locked and only shows the notifying popup.
			if( hubToOpen.ParentHub == hub.ItemID && hub.IsCompleted == false )
			{
				Singleton<cZoneView>.Instance.ShowNotifyingPopup( hubTapped );
				return;
			}
		}
		
		// do not change currently opened hub if tutorial mode is on since this is dependent on what hubs do the quests belong to
		if(! Singleton<cTutorial>.Instance.IsTutorialMode() )
		{
			Singleton<cPlayerPrefs>.Instance.CurrentHub = hubTapped;
			
			if( ! Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously )
			{
				CloseZoneView();
			}
		}

		Singleton<cHubMapPanel>.Instance.Open( hubToOpen );
	}
	
	public void UpdateZoneMap()
	{
		Singleton<cZoneView>.Instance.UpdateZoneMap();
	}

	void LoadZoneSpecificHubs()
	{
		zoneSpecificHubs = new List<mHub>();
		
		List<mHub> subHubs = new List<mHub>();
		
		foreach( KeyValuePair<string, mHub> hubEntry in Singleton<cData>.Instance.GameData.HubsItems )
		{
			mHub currentHub = hubEntry.Value;
			
			if(currentHub.ZoneID == currentZone.ItemID)
			{
				subHubs.Add( currentHub );
				
				// A ParentHub of -1 marks a top-level hub.
				if(currentHub.ParentHub == -1)	// if parent hub
					zoneSpecificHubs.Add( currentHub );
			}	
		}
		
		// a) This block of code ensures that the parent hubs are displayed in the sequence in which the child hubs are unlocked.
		// b) It also ensures that parent hubs are displayed in the order of the dictionary in which they are listed, so that the same sequence 
		//		is guaranteed across all devices.
		// c) There is a constant loop count so that no code loops indefinitely,
		//		for example, if there was an inconsistency with the data and a child hub's parent could not be found

		
		for(int count = 0; count < 2; count++)
		{
			// Only the first two parent hubs get their children appended, so children of any third
			// parent are never listed. Fewer than two parents throws.
			mHub parentHub = zoneSpecificHubs[count];
			
			foreach( mHub subHub in subHubs )
			{
				if(subHub.ParentHub == parentHub.ItemID)
					zoneSpecificHubs.Add(subHub);
			}
		}
	}
	
	public void CheckCompletion()
	{
		// Needs at least three hubs in the list or the indexing throws.
		mHub parent1 = zoneSpecificHubs[ 0 ];
		mHub parent2 = zoneSpecificHubs[ 1 ];
		mHub parent3 = zoneSpecificHubs[ 2 ];
		
		if(parent1.IsCompleted && parent2.IsCompleted && parent3.IsCompleted)
		{
		}
	}
	
	public int NumberOfQuestsCompleted(int hubID)
	{
		int totalQuestsCompleted = 0;
		foreach(KeyValuePair<string, mQuest> questEntry in Singleton<cData>.Instance.GameData.QuestItems)
		{
			mQuest currentQuest = questEntry.Value;
			
			if(currentQuest.HubID != hubID)
				continue;
			
			// A quest counts as done once its CompletionCount reaches 1.
			if(currentQuest.CompletionCount >= 1.0f)
				totalQuestsCompleted ++;
		}
		
		return totalQuestsCompleted;
	}
	
	#region Getters and Setters
		
	public mZone CurrentZone
	{
		get{ return currentZone; }
	}
	
	public List<mHub> ZoneSpecificHubs
	{
		get{ return zoneSpecificHubs; }
	}
	#endregion
}
