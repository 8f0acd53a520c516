//
//  eHallOfLegends.cs

using UnityEngine;

public class eHallOfLegends : MonoBehaviour {
	
	// ATTRIBUTES
	// - Serializable
	// - Private
	
	// COMPONENT MANAGEMENT METHODS
	
	// PUBLIC METHODS
	
	// POOL MANAGEMENT METHODS
	
	// EVENT HANDLING METHODS
	
	public void CloseClicked()
	{
		Singleton<cHallOfLegends>.Instance.Close();
	}
	
	public void NextClicked()
	{
		Singleton<cHallOfLegends>.Instance.NextClicked();
	}
	
	public void PrevClicked()
	{
		Singleton<cHallOfLegends>.Instance.PrevClicked();
	}
	public void ChampionsButtonClicked()
	{
		
	}
}
