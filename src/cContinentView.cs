/*
 * Builds and drives the continent map panel. Open instantiates the Continents prefab under the HUD
 * camera, registers it with the view stack and draws the continent that cContinent currently
 * holds. LoadContinent reads ContinentIndex, CurrentContinent and ContinentSpecificZones from
 * cContinent, so cContinent must load its data before Open and must update its index and zone list
 * before each later LoadContinent call, as its next and previous methods do. Each visual is
 * reached through the rContinent component on the prefab, whose per-zone lists are indexed by
 * continent. Close destroys that instance.
 */
using UnityEngine;

public class cContinentView : Singleton <cContinentView>
{ 
	#region Main
            /*
             * Instance Variables 
             */      
            private rContinent continentRef;
            private GameObject continents;
	
            private Vector3 startPosition = Vector3.zero;
            private Vector3 endPosition = Vector3.zero;
            /*
             * Constructor
             */
            protected cContinentView ()
            {          
            }
	#endregion
            /*
             * Public Methods
             */
            public void Open ()
            { 
                continents = Instantiate (Resources.Load ("Continents")) as GameObject;
	            // Passes cContinent.Instance.Close, the same method the close button in eContinent
	            // calls, as the callback paired with this view.
	            cViewStack.Instance.PushView(continents, cContinent.Instance.Close);
                // Parenting first and then resetting local position and scale places the panel at
                // the camera's origin at unit scale, whatever transform the prefab carried.
                continents.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		        continents.transform.localPosition = Vector3.zero;
		        continents.transform.localScale = Vector3.one;
                // Every later lookup in this class goes through this reference, so none of the
                // other methods may run before Open.
                continentRef=continents.GetComponent<rContinent> ();
                Init ();
            }

	public void Close()
	{
		continents = null;
		// continentRef sits on the same GameObject as the instance, so destroying its gameObject
		// removes the whole panel; Close without a prior Open finds continentRef null here.
		Destroy(continentRef.gameObject);
		continentRef=null;
	}
            
            private void Init ()
            {
                LoadContinent ();
            }

	private void LoadPreviousNextButtons(int currentContinent)
	{
		NGUITools.SetActive (continentRef.previousButton.gameObject, true);
		NGUITools.SetActive (continentRef.nextButton.gameObject, true);
		// Only index 0 hides the previous arrow and only index 2 hides the next arrow, matching
		// the three continent objects LoadContinent toggles; index 1 keeps both visible. Both
		// arrows are reactivated first, so moving away from an end brings the hidden arrow back.
		if (currentContinent == 0) {
			NGUITools.SetActive (continentRef.previousButton.gameObject, false);
		} else if (currentContinent == 2) {
			NGUITools.SetActive (continentRef.nextButton.gameObject, false);
		}
	}
            public void LoadContinent ()
            {
	            int currentContinentIndex = cContinent.Instance.ContinentIndex;
                // Hides all three continent objects before showing the current one; the bound is
                // fixed at three, so ContinentIndex must stay within 0 to 2 and
                // continentRef.continents needs at least three entries.
                for (int i = 0; i < 3; i++) {
                    NGUITools.SetActive (continentRef.continents[i], false);
                }
                NGUITools.SetActive (continentRef.continents[currentContinentIndex], true);
		//LoadPreviousNextButtons
		LoadPreviousNextButtons(currentContinentIndex);
		// The title comes from the current continent's multilingual name, with its ItemName passed
		// alongside.
		continentRef.titleLabel.text= cLocale.Instance.GetLocalizedDynamicString(cContinent.Instance.CurrentContinent.MultiLingualItemName,
			                                                                      cContinent.Instance.CurrentContinent.ItemName);
		//Load Zones Name
		LoadZoneAreasInContinentMap(currentContinentIndex);
	}
	/// <summary>
	/// Loads the zone areas in current continent map.
	/// </summary>
	/// <param name="currentContinent">Current continent.</param>
	private void LoadZoneAreasInContinentMap(int currentContinent)
	{
		// Name labels are per continent, so each list is indexed by the continent index;
		// ContinentSpecificZones must hold at least four zones, already sorted by SortOrder in
		// cContinent, or these lookups throw.
		continentRef.zone1NameLabelList[currentContinent].text=cLocale.Instance.GetLocalizedDynamicString(
			cContinent.Instance.ContinentSpecificZones[0].MultiLingualItemName,
			cContinent.Instance.ContinentSpecificZones[0].ItemName);
		continentRef.zone2NameLabelList[currentContinent].text=cLocale.Instance.GetLocalizedDynamicString(
			cContinent.Instance.ContinentSpecificZones[1].MultiLingualItemName,
			cContinent.Instance.ContinentSpecificZones[1].ItemName);
		continentRef.zone3NameLabelList[currentContinent].text=cLocale.Instance.GetLocalizedDynamicString(
			cContinent.Instance.ContinentSpecificZones[2].MultiLingualItemName,
			cContinent.Instance.ContinentSpecificZones[2].ItemName);
		continentRef.zone4NameLabelList[currentContinent].text=cLocale.Instance.GetLocalizedDynamicString(
			cContinent.Instance.ContinentSpecificZones[3].MultiLingualItemName,
			cContinent.Instance.ContinentSpecificZones[3].ItemName);

		// A zone counts as locked when its UnlockLevel is above the player's level: UnlockLevel 10
		// with player level 8 shows the lock sprite, a level label ending in a colon and the value
		// 10, and disables the zone button. Zone 1 of continent 0 is never checked, and the zone 1
		// lock and label lists are indexed one lower than the continent, while zone1ButtonList
		// uses the continent index itself.
		if (currentContinent != 0 && cContinent.Instance.ContinentSpecificZones[0].UnlockLevel > cData.Instance.PlayerData.Level) {
			NGUITools.SetActive (continentRef.zone1LockedSpriteList[currentContinent-1].gameObject, true);
			NGUITools.SetActive (continentRef.zone1UnlockLevelLabelList[currentContinent-1].gameObject, true);
			NGUITools.SetActive (continentRef.zone1UnlockLevelValueLabelList[currentContinent-1].gameObject, true);
			continentRef.zone1UnlockLevelLabelList [currentContinent-1].text = cLocale.Instance.GetString ("KEY_LEVEL") + ":";
			continentRef.zone1UnlockLevelValueLabelList [currentContinent-1].text = cContinent.Instance.ContinentSpecificZones [0].UnlockLevel.ToString ();
			continentRef.zone1ButtonList[currentContinent].enabled=false;
		}

		// Zones 2 to 4 are checked on every continent, and all their lists use the continent index
		// directly.
		if (cContinent.Instance.ContinentSpecificZones[1].UnlockLevel >
			cData.Instance.PlayerData.Level) {
			NGUITools.SetActive (continentRef.zone2LockedSpriteList [currentContinent].gameObject, true);
			NGUITools.SetActive (continentRef.zone2UnlockLevelLabelList[currentContinent].gameObject, true);
			NGUITools.SetActive (continentRef.zone2UnlockLevelValueLabelList[currentContinent].gameObject, true);
			continentRef.zone2UnlockLevelLabelList [currentContinent].text = cLocale.Instance.GetString ("KEY_LEVEL") + ":";
			continentRef.zone2UnlockLevelValueLabelList [currentContinent].text = cContinent.Instance.ContinentSpecificZones [1].UnlockLevel.ToString ();
			continentRef.zone2ButtonList[currentContinent].enabled=false;
		}

		if (cContinent.Instance.ContinentSpecificZones[2].UnlockLevel >
			cData.Instance.PlayerData.Level) {
			NGUITools.SetActive (continentRef.zone3LockedSpriteList [currentContinent].gameObject, true);
			NGUITools.SetActive (continentRef.zone3UnlockLevelLabelList[currentContinent].gameObject, true);
			NGUITools.SetActive (continentRef.zone3UnlockLevelValueLabelList[currentContinent].gameObject, true);
			continentRef.zone3UnlockLevelLabelList [currentContinent].text = cLocale.Instance.GetString ("KEY_LEVEL") + ":";
			continentRef.zone3UnlockLevelValueLabelList [currentContinent].text = cContinent.Instance.ContinentSpecificZones [2].UnlockLevel.ToString ();
			continentRef.zone3ButtonList[currentContinent].enabled=false;

		}
		if (cContinent.Instance.ContinentSpecificZones[3].UnlockLevel > cData.Instance.PlayerData.Level) {
			NGUITools.SetActive (continentRef.zone4LockedSpriteList [currentContinent].gameObject, true);
			NGUITools.SetActive (continentRef.zone4UnlockLevelLabelList[currentContinent].gameObject, true);
			NGUITools.SetActive (continentRef.zone4UnlockLevelValueLabelList[currentContinent].gameObject, true);
			continentRef.zone4UnlockLevelLabelList [currentContinent].text = cLocale.Instance.GetString ("KEY_LEVEL") + ":";
			continentRef.zone4UnlockLevelValueLabelList [currentContinent].text = cContinent.Instance.ContinentSpecificZones [3].UnlockLevel.ToString ();
			continentRef.zone4ButtonList[currentContinent].enabled=false;
		}
	}
}
