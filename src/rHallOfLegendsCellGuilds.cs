//
//  rHallOfLegendsCellGuilds.cs

using UnityEngine;

/// <summary>
/// Row view for one alliance in the leaderboard; only holds widget references and the alliance id.
/// </summary>
public class rHallOfLegendsCellGuilds : MonoBehaviour {
	
	// ATTRIBUTES
	// - Serializable
	public UILabel	leaderboardPosition;
	public UILabel	allianceName;
	public UILabel	honorPointsNumeral;
	public UILabel	membersNumeral;
	public UILabel	leaderName;
	public UILabel 	honorPointsText;
	public UILabel	membersText;
	public UILabel	guildOpen;
	public UILabel	infoButonText;
	public GameObject	infoButton;
	public GameObject greenCircle;
	// - Private
	private string	guildID;
	public UISprite		bg;
	// - Mandatory
	
	// COMPONENT MANAGEMENT METHODS	
	
	// PUBLIC METHODS
	public string GuildID
	{
		get
		{
			return guildID;
		}
		set
		{
			guildID = value;
		}
	}
	
	// POOL MANAGEMENT METHODS
	
	// EVENT HANDLING METHODS
}
