using UnityEngine;
using System.Collections.Generic;

public class cContinent : Singleton <cContinent>
{
	#region Main
	/*
	 * Instance Variables...
	 */     
	private int continentIndex;
	private mContinent currentContinent;
	private List<mContinent> continentsDataList;
	private List<mZone> continentSpecificZones;
	/*
	 * Public Properties...
	 */
	public int ContinentIndex {
		get {
			return continentIndex;
		}
	}    
	
	public mContinent CurrentContinent {
		get {
			return currentContinent;
		}
	}
	
	public List<mZone> ContinentSpecificZones {
		get {
			return continentSpecificZones;
		}
	}
	/*
	 * Constructor...
	 */
	protected cContinent ()
	{ 
		
	}
	#endregion
	/*
	 * Public Methods...
	 */
	/// <summary>
	/// Opens the continent. If Player has Unlocked any zone previously, Open's that previous zone directly :: Else Opens the ContinentView Panel.
	/// </summary>
	public void Open()
	{
		//Play Continent BGM...
		Singleton<cAudio>.Instance.PlayBgmQuest();
		LoadAllContinentsData();
		continentIndex=cPlayerPrefs.Instance.CurrentContinent;
		// The saved continent index is used directly against the list sorted by SortOrder, so it
		// must stay within the continent count.
		currentContinent=continentsDataList[continentIndex];
		LoadContinentSpecificZones();
		// A player who already opened the hub map, or is in the tutorial, skips the continent
		// picker and goes straight to the saved zone.
		if(cTutorial.Instance.IsTutorialMode() || cPlayerPrefs.Instance.IsHubMapOpenedPreviously)
		{
			OpenZone(Singleton<cPlayerPrefs>.Instance.CurrentZone);
		}
		else
		{
			OpenContinentView();
		}
	}
	public void OpenContinentView()
	{
		cContinentView.Instance.Open();
	}
	public void Close()
	{
		CloseContinentView();
		//Play Iso Map BGM...
		Singleton<cAudio>.Instance.PlayBgmIsomap();
		// Leaving resets the saved position to the first zone of the first continent before
		// saving.
		cPlayerPrefs.Instance.CurrentZone=0;
		cPlayerPrefs.Instance.CurrentContinent=0;
		cPlayerPrefs.Instance.SavePrefs();
		ClearContinentDataModels();
	}
	/// <summary>
	/// Clear memory occupied by ContinentDataModel related data.
	/// </summary>
	public void ClearContinentDataModels()
	{
		continentIndex=0;
		currentContinent=null;
		continentsDataList=null;
		continentSpecificZones=null;
		GenericHelper.FreeMemory();
	}
	
	public void CloseContinentView()
	{
		cContinentView.Instance.Close();
	}
	
	private void LoadAllContinentsData()    
	{
	
		continentsDataList=new List<mContinent>();
		foreach(KeyValuePair<string,mContinent> keyval in Singleton<cData>.Instance.GameData.ContinentsItems)
		{
			continentsDataList.Add(keyval.Value);
		}
		// Sorting by SortOrder makes the list index match the position used by the view and the
		// previous/next arrows.
		continentsDataList.Sort (delegate(mContinent a, mContinent b) {return a.SortOrder.CompareTo(b.SortOrder);});
	}
	
	private void LoadContinentSpecificZones ()
	{
		continentSpecificZones = new List <mZone>	();
		foreach(KeyValuePair<string,mZone> keyval in Singleton<cData>.Instance.GameData.ZonesItems)
		{
			mZone zone = keyval.Value;
			// Zones are matched to the continent by ItemID, then sorted so index 0..3 lines up
			// with the four zone slots on the map.
			if (zone.ContinentID == currentContinent.ItemID) {
				continentSpecificZones.Add (zone);
			}
		}	
		continentSpecificZones.Sort (delegate(mZone a, mZone b) {return a.SortOrder.CompareTo (b.SortOrder);});
	}
	/// <summary>
	/// Loads the next continent in ZoneNavigation.
	/// </summary>
	public void LoadNextContinent()
	{
		// No bounds check here; the view hides the next arrow on the last continent, which is what
		// keeps this index in range.
		continentIndex++;
		currentContinent=continentsDataList[continentIndex];
		LoadContinentSpecificZones (); 
		cContinentView.Instance.LoadContinent();
	}
	/// <summary>
	/// Loads the previous continent in ZoneNavigation.
	/// </summary>
	public void LoadPreviousContinent()
	{
		// Likewise relies on the previous arrow being hidden at index 0.
		continentIndex--;
		currentContinent=continentsDataList[continentIndex];
		LoadContinentSpecificZones ();
		cContinentView.Instance.LoadContinent();
	}
	/// <summary>
	/// Opens the selected zone.
	/// </summary>
	/// <param name="zoneTapped">Zone tapped.</param>
	public void OpenZone(int zoneTapped)
	{
		// zoneTapped is a zero-based index into the sorted zones of the current continent.
		mZone zone=continentSpecificZones[zoneTapped];
		cZone.Instance.Open(zone);
		// Tutorial navigation is not persisted, so the saved continent and zone are left as they
		// were.
		if(!cTutorial.Instance.IsTutorialMode())
		{
			cPlayerPrefs.Instance.CurrentContinent=continentIndex;
			cPlayerPrefs.Instance.CurrentZone=zoneTapped;
		}
	}
}
