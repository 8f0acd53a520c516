//
//  rHallOfLegendsCellHonor.cs

using UnityEngine;

/// <summary>
/// Holds one honor-points row; eHallOfLegendsHonorPointsCell on the same object reads PlayerName
/// from here.
/// </summary>
public class rHallOfLegendsCellHonor : MonoBehaviour {
// ATTRIBUTES
	// - Serializable
	public UILabel	LeaderBoardPosition;
	/// <summary>
	/// Its text is what the scout and champions handlers send to cHallOfLegends.
	/// </summary>
	public UILabel 	PlayerName;
	public UILabel	HonorPts;
	public UILabel 	Level;
	public UILabel	ChampionsBtnText;
	public UILabel 	ScoutBtnText;
	public GameObject ScoutButton;
	public GameObject ChampionsButton;
	public GameObject greenCircle;
	// - Private
	public UISprite		bg;
	// - Mandatory
}
