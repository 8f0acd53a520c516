/*
 * Rebuilds the isometric world and saves world edits that have not been sent when the app pauses
 * or quits. Edits come from two sources, GameData.IsoEditedObjects and cIso's pending update
 * objects. EditedObjectsToDictionary merges them into one map keyed by instance ID, and
 * SaveStateOnQuit stores that map in player prefs.
 */
using System.Collections.Generic;

using fastJSON;



public class cGame: Singleton<cGame>{
	protected cGame () {}


	/// <summary>
	/// Tears down the world, denizens and HUDs and rebuilds the world. It then opens the spy HUD in
	/// spy mode or re-enables the HUD in dominion or tutorial mode; otherwise the HUD stays
	/// disabled here.
	/// </summary>
	public void CreateAndDestroyIsoWorld()
	{
		Singleton<SNSLoader>.Instance.Show() ;

		Singleton<cIso>.Instance.DestroyIsoWorld();
		Singleton<cDenizenMap>.Instance.DestroyDenizens();
		Singleton<cHUD>.Instance.DisableHud(false);

		Singleton<cSpyHUD>.Instance.Close();

		// 1. Create Iso
		Singleton<cIso>.Instance.CreateIsoWorld();
		
		if(Singleton<cData>.Instance.GameData.IsSpyMode)
		{
			Singleton<cSpyHUD>.Instance.Open(Singleton<cIso>.Instance.spyState, true);
			
		}
		else if (Singleton<cDominion>.Instance.isOpen || Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			Singleton<cHUD>.Instance.EnableHud(false);
		}


	}

	public void SaveStateOnQuit(){
		
		Singleton<cPlayerPrefs>.Instance.CurrentHub = 0;
		Singleton<cPlayerPrefs>.Instance.CurrentZone = 0;
		Singleton<cPlayerPrefs>.Instance.CurrentContinent = 0;
		Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = false;


		Dictionary< string , object> batchEdits = EditedObjectsToDictionary(Singleton<cIso>.Instance.updateObjectsDictionary);

		// Prefs are saved only when there is at least one edit to store.
		if(batchEdits != null )
		{
			Singleton<cPlayerPrefs>.Instance.BatchEditObjects = batchEdits;
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
		}	
	}

	public Dictionary< string , object> EditedObjectsToDictionary(Dictionary<string ,object> dict )
	{
		Dictionary< string , object> returnDict = null;

		if(Singleton<cData>.Instance.GameData.IsoEditedObjects != null &&  Singleton<cData>.Instance.GameData.IsoEditedObjects.Count > 0)	
		{
			// Uses the stored dictionary itself, not a copy, so the merged entries below are also
			// written into GameData.IsoEditedObjects.
			returnDict = Singleton<cData>.Instance.GameData.IsoEditedObjects;
		}
	
		if (dict != null  && dict.Count > 0  )
		{
			if(returnDict == null){
				returnDict = new Dictionary< string , object>();
			}			
	
			foreach(mIsoObjectExt obj in dict.Values)
			{
				Dictionary< string , object> v = new Dictionary<string, object>();
				
				v.Add("x", (obj.IsoUserData as IsoObject).locationOnMap.x);
				v.Add("y", (obj.IsoUserData as IsoObject).locationOnMap.y);
				v.Add("z", (obj.IsoUserData as IsoObject).locationOnMap.z);
				v.Add("flipped", (obj.IsoUserData as IsoObject).flipped);
				v.Add("regionId", obj.RegionID);

				// A pending entry replaces any stored entry with the same instance ID.
				if( returnDict.ContainsKey(obj.InstanceId))
				{
					returnDict[obj.InstanceId] = v;
				}
				else
				{
					returnDict.Add( obj.InstanceId, v);
				}
			}
		}

		// Null when neither source holds any entry.
		return returnDict;
	}

	public void ClearIsoEditedObjects(){
	
		// Clears both the persisted and the in-memory edit lists.
		Singleton<cPlayerPrefs>.Instance.DeletePrefKey("BATCH_EDIT_OBJECTS");
		Singleton<cData>.Instance.GameData.IsoEditedObjects.Clear();
		
	}

	public void SelectedObject(mIsoObjectExt isoObject){
	}

}
