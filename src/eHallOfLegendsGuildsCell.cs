//
//  eHallOfLegendsGuildsCell.cs

using UnityEngine;

public class eHallOfLegendsGuildsCell : MonoBehaviour {
	
	public void InfoClicked()
	{
		// The id comes from the rHallOfLegendsCellGuilds component on this same object.
		string guildID = GetComponent<rHallOfLegendsCellGuilds>().GuildID;
		
		Singleton<cHallOfLegends>.Instance.AllianceInfoClicked(guildID);
	}
}
