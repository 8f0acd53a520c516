/*
 * Builds and refreshes the zone map screen for the zone held by cZone. Open loads a prefab named
 * after the zone, stacks it with cZone.Back as its back handler and fills the title and hub icons.
 * UpdateZoneMap walks cZone.ZoneSpecificHubs and, for each position, shows a completed, unlocked
 * (with progress) or locked icon set from the rZone lists at that same position.
 * ShowNotifyingPopup briefly flashes a message over one hub, and Close destroys the prefab.
 */
using UnityEngine;
using DG.Tweening;

public class cZoneView : Singleton <cZoneView>
{
	/// <summary>
	/// Set in Open and cleared in Close; while it is null, Close does nothing.
	/// </summary>
	rZone zoneRef = null;	// specific to the zone
	
	mZone currentZone = null;
	
	GameObject zonePrefab = null;
	
	protected cZoneView(){}

	public void Open()
	{
		currentZone = Singleton<cZone>.Instance.CurrentZone;
		
		// The resource path is the zone name without spaces plus 'Zone', so 'Dark Forest' loads
		// 'DarkForestZone'.
		string zoneName = currentZone.ItemName.Replace(" " , string.Empty);
		
		string pathZoneName = zoneName + "Zone";
		
		zonePrefab = ( GameObject )GameObject.Instantiate( Resources.Load(pathZoneName) );
		
		// Back from this view goes through cZone.Back, which closes it and reopens the continent
		// view.
		Singleton<cViewStack>.Instance.PushView( zonePrefab, Singleton<cZone>.Instance.Back );
		
		zonePrefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		zonePrefab.transform.localPosition = Vector3.zero;
		zonePrefab.transform.localScale = Vector3.one;
			
		
		zoneRef = zonePrefab.GetComponent<rZone>();
		
		Init();
	}
	
	void Init()
	{
		zoneRef.titleLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString( currentZone.MultiLingualItemName, currentZone.ItemName );
		
		UpdateZoneMap();		
	}

	public void UpdateZoneMap()
	{
		// Position i in ZoneSpecificHubs drives entry i of every rZone list, so each list needs at
		// least as many entries as there are hubs.
		for(int index = 0; index < Singleton<cZone>.Instance.ZoneSpecificHubs.Count; index++)
		{
			mHub hubContainingQuest = Singleton<cZone>.Instance.ZoneSpecificHubs[ index ];
			
			zoneRef.hubNameLabel[ index ].text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(hubContainingQuest.MultiLingualItemName, hubContainingQuest.ItemName );
			
			// Finds the hub that decides this icon. A parent hub (ParentHub -1) matches on the
			// first pass and is never locked. A child hub matches its parent and is unlocked only
			// if that parent is completed. Break keeps the first match, and a child whose parent
			// is not in the list gets no icon change.
			foreach( mHub hub in Singleton<cZone>.Instance.ZoneSpecificHubs )
			{
				if(hubContainingQuest.ParentHub == -1 || hubContainingQuest.ParentHub == hub.ItemID)
				{
					if(hub.IsCompleted || hubContainingQuest.ParentHub == -1)
					{
						if(hubContainingQuest.IsCompleted)
							LoadCompletedHubIcon(index);
						else
							LoadUnlockedHubIcon(index, hubContainingQuest);
					}
					else
					{
						LoadLockedHubIcon( index );
					}
				
					break;
				}
			}						
		}
	}	
	
	void LoadUnlockedHubIcon(int hubNumber, mHub currentHub)
	{	
		NGUITools.SetActive( zoneRef.hubCompletedIconList[ hubNumber ].gameObject, false );
		NGUITools.SetActive( zoneRef.hubIconList[ hubNumber ].gameObject, true );
		NGUITools.SetActive( zoneRef.hubProgressBarHolderList[ hubNumber ].gameObject, true );
		NGUITools.SetActive( zoneRef.hubLockedIconList[ hubNumber ].gameObject, false );
		NGUITools.SetActive( zoneRef.notifyingPopupList[ hubNumber ].gameObject, false );
		
		// Completed quests divided by the fixed per-hub total. For example, 2 completed out of a
		// total of 3 gives a fill of 0.6666667, and the int cast truncates the label to '66%'.
		float hubProgress = (float)Singleton<cZone>.Instance.NumberOfQuestsCompleted(currentHub.ItemID) / (float)kQuests.TOTAL_QUEST_COUNT_PER_HUB;
		zoneRef.hubProgressBarList[ hubNumber ].fillAmount = hubProgress;
		int hubProgressPercentage = (int)(hubProgress * 100);
		zoneRef.hubProgressPercentageLabelList[ hubNumber ].text = hubProgressPercentage.ToString() + "%";
	}
	
	void LoadLockedHubIcon(int hubNumber)
	{
		NGUITools.SetActive( zoneRef.hubCompletedIconList[ hubNumber ].gameObject, false );
		NGUITools.SetActive( zoneRef.hubIconList[ hubNumber ].gameObject, false );
		NGUITools.SetActive( zoneRef.hubLockedIconList[ hubNumber ].gameObject, true );
		NGUITools.SetActive( zoneRef.notifyingPopupList[ hubNumber ].gameObject, false );
	}
	
	void LoadCompletedHubIcon(int hubNumber)
	{
		NGUITools.SetActive( zoneRef.hubCompletedIconList[ hubNumber ].gameObject, true );	
		NGUITools.SetActive( zoneRef.hubIconList[ hubNumber ].gameObject, true );
		NGUITools.SetActive( zoneRef.hubProgressBarHolderList[ hubNumber ].gameObject, false );
		NGUITools.SetActive( zoneRef.hubLockedIconList[ hubNumber ].gameObject, false );
		NGUITools.SetActive( zoneRef.notifyingPopupList[ hubNumber ].gameObject, false );
	}
	
	public void ShowNotifyingPopup( int hubTapped )
	{
		// Kills a still-running popup sequence by its id, so a new tap restarts the fade rather
		// than overlapping it.
		DOTween.Kill("FADE_ANIM");
		// Hides every popup and resets its alpha to 0, so only the tapped hub's popup shows and it
		// fades in from transparent.
		for(int index = 0; index < zoneRef.notifyingPopupList.Count; index++)
		{
			NGUITools.SetActive( zoneRef.notifyingPopupList[ index ].gameObject, false );
			NGUITools.SetActive( zoneRef.notifyingPopupLabelList[ index ].gameObject, false );
			zoneRef.notifyingPopupList[ index ].alpha = 0.0f;
		}
		
		
		
		NGUITools.SetActive( zoneRef.notifyingPopupList[ hubTapped ].gameObject, true );
		NGUITools.SetActive( zoneRef.notifyingPopupLabelList[ hubTapped ].gameObject, true );
		Singleton<cLocale>.Instance.SetLabelString( "KEY_UNLOCK_HUB_NOTIFICATION", zoneRef.notifyingPopupLabelList[ hubTapped ] );
		
		// Fades in over 0.25 s, holds for 1 s and fades out over 0.25 s, about 1.5 s in all; the
		// popup is left active at alpha 0.
		Sequence s = DOTween.Sequence();
		s.Append( DOTween.ToAlpha( () => zoneRef.notifyingPopupList[hubTapped].color, x => zoneRef.notifyingPopupList[hubTapped].color = x, 1f, 0.25f ) ).
								AppendInterval( 1 ).
								Append( DOTween.ToAlpha( () => zoneRef.notifyingPopupList[hubTapped].color, x => zoneRef.notifyingPopupList[hubTapped].color = x, 0f, 0.25f ) );
		
		s.SetRecyclable( true );
		// The id lets the next call's Kill find this sequence.
		s.SetId( "FADE_ANIM" );
		s.Play();
	}
	
	public void Close()
	{
		// The guard turns a second call into a no-op, since cZone closes this view from several
		// paths.
		if(zoneRef != null)
		{
			zonePrefab = null;
			
			UnityEngine.Object.Destroy( zoneRef.gameObject );
			
			zoneRef = null;
			
			currentZone = null;
		}
	}
	
	
}
