/*
 * Builds and tears down the leaderboard menu UI for cHallOfLegends. Open instantiates the menu
 * prefab, parents it to the HUD camera and registers its rHallOfLegends with the controller. Every
 * other method reaches the menu through cHallOfLegends.CachedReferenceFile, so they need the
 * controller's data to be set. The two Add methods sort the given list by descending points and
 * create one cell per entry under the grid, with a 1-based position. They highlight the player's
 * own row and then ask the grid and scroll view to relayout. RemoveCells, TogglePaginationButtons
 * and the label helpers are driven from cHallOfLegends.OpenTab and the response callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

public class cHallOfLegendsView : Singleton<cHallOfLegendsView>
{
    
    public void Open()
    {
        GameObject newObj = Instantiate(Resources.Load("HallOfLegendsMenu")) as GameObject;
        // The callback given to the view stack is the controller's Close, which also calls this
        // view's Close and clears the data.
        Singleton<cViewStack>.Instance.PushView(newObj, Singleton<cHallOfLegends>.Instance.Close);
        // Setting the parent keeps the world transform, so local position and scale are reset
        // afterwards. This places the menu at the camera's origin at unit scale.
        newObj.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localScale = Vector3.one;

        // Written into the controller's data, which must already exist when this runs.
        Singleton<cHallOfLegends>.Instance.CachedReferenceFile = newObj.GetComponent<rHallOfLegends>();
        Singleton<cLocale>.Instance.SetLabelString("KEY_LEADERS", Singleton<cHallOfLegends>.Instance.CachedReferenceFile.menuTitle);
        HideNoAllianceFoundLabel();

        // Both arrows stay hidden until OpenTab shows the one for the current tab.
        NGUITools.SetActive(Singleton<cHallOfLegends>.Instance.CachedReferenceFile.leftButton, false);
        NGUITools.SetActive(Singleton<cHallOfLegends>.Instance.CachedReferenceFile.rightButton, false);
    }

    public void RemoveCells(){
		List<Transform> children =  Singleton<cHallOfLegends>.Instance.CachedReferenceFile.grid.GetChildList();
		
		foreach (Transform child in children) {
			NGUITools.Destroy (child.gameObject);
		}
	}
	
	public void AddAllianceLeaderboardCells(List<mSocialData> guildDetails)
    {
        HideNoAllianceFoundLabel();
 
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEADLY_ALLIANCES", Singleton<cHallOfLegends>.Instance.CachedReferenceFile.dialogTitle);

        // Sorts the caller's list in place, which is the controller's LeaderBoardList, with the
        // highest GuildHonorPoints first. The -1 flips CompareTo's ascending order. List.Sort is
        // not stable, so the order of tied guilds may vary.
        guildDetails.Sort(
            delegate(mSocialData obj1, mSocialData obj2)
            {
                return -1 * obj1.GuildHonorPoints.CompareTo(obj2.GuildHonorPoints);
            }
        );

        // Positions are 1-based and follow the sorted order, so the guild with the most points
        // gets 1.
        int leaderBoardPosition = 1;

        foreach (mSocialData guild in guildDetails)
        {
            GameObject newObj = Instantiate(Singleton<cHallOfLegends>.Instance.CachedAllianceCellObject()) as GameObject;
            newObj.transform.parent = Singleton<cHallOfLegends>.Instance.CachedReferenceFile.grid.transform;
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;

            rHallOfLegendsCellGuilds cell = newObj.GetComponent <rHallOfLegendsCellGuilds >();
            // Only the first cell's height is kept, for use in RepositionIfTooLow.
            Singleton<cHallOfLegends>.Instance.SetAllianceCellHeight(cell.bg.height);

            // A row gets the highlight color and green circle when the player's GuildId equals the
            // guild's FacebookID, or when the guild name is "N/A". Players without a GuildId get
            // no highlight.
            if (Singleton<cData>.Instance.PlayerData.GuildId != null)
            {
                if (Singleton<cData>.Instance.PlayerData.GuildId.Equals(guild.FacebookID) || guild.FacebookName.Equals("N/A"))
                {
                    Color myAllianceColor = new Color(1.0f, 0.5f, 0.0f);
                    cell.leaderboardPosition.color = myAllianceColor;
                    cell.allianceName.color = myAllianceColor;
                    cell.honorPointsNumeral.color = myAllianceColor;
                    cell.membersNumeral.color = myAllianceColor;
                    cell.leaderName.color = myAllianceColor;
                    cell.honorPointsText.color = myAllianceColor;
                    cell.guildOpen.color = myAllianceColor;
                    cell.membersText.color = myAllianceColor;
                    cell.greenCircle.SetActive(true);
                }
            }
            else
            {

            }
            Singleton<cLocale>.Instance.SetLabelString("KEY_INFO", cell.infoButonText);
            cell.GuildID = guild.FacebookID;
            cell.leaderboardPosition.text = leaderBoardPosition.ToString();
            cell.allianceName.text = guild.FacebookName;
            Dictionary<string, string> leaderNameParams = new Dictionary<string, string>();
            leaderNameParams.Add("FMT_NAME", guild.PlayerName);
            cell.leaderName.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_LEADER_NAME", leaderNameParams);
            cell.honorPointsNumeral.text = guild.GuildHonorPoints.ToString();
            cell.honorPointsText.text = Singleton<cLocale>.Instance.GetString("KEY_HONOR_POINTS");
            cell.membersNumeral.text = guild.PlayerMobSize.ToString();
            // Status "1", "2" and "3" select the open, join by request and closed texts. Any other
            // value leaves the label as the prefab has it.
            switch (guild.GuildStatus)
            {
                case "3":
                    Singleton<cLocale>.Instance.SetLabelString("KEY_CLOSE", cell.guildOpen);
                    break;
                case "1":
                    Singleton<cLocale>.Instance.SetLabelString("KEY_OPEN", cell.guildOpen);
                    break;
                case "2":
                    Singleton<cLocale>.Instance.SetLabelString("KEY_JOIN_BY_REQUEST", cell.guildOpen);
                    break;
            }

            cell.membersText.text = Singleton<cLocale>.Instance.GetString("KEY_MEMBERS");

            leaderBoardPosition++;
        }

        // Asks the grid to lay out the new cells, then returns the scroll view to its start.
        Singleton<cHallOfLegends>.Instance.CachedReferenceFile.grid.repositionNow = true;
		Singleton<cHallOfLegends>.Instance.CachedReferenceFile.scrollView.ResetPosition ();

    }

    public void AddHonorLeaderboardCells(List<mSocialData> players)
    {
        HideNoAllianceFoundLabel();
        Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR_POINTS", Singleton<cHallOfLegends>.Instance.CachedReferenceFile.dialogTitle);

        // Same descending sort as the alliance list, on PlayerHonorPoints.
        players.Sort(
            delegate(mSocialData obj1, mSocialData obj2)
            {
                return -1 * obj1.PlayerHonorPoints.CompareTo(obj2.PlayerHonorPoints);
            }
        );

        int leaderBoardPosition = 1;

        foreach (mSocialData player in players)
        {
            GameObject newObj = Instantiate(Singleton<cHallOfLegends>.Instance.CachedPlayersListCellObject()) as GameObject;
            newObj.transform.parent =Singleton<cHallOfLegends>.Instance.CachedReferenceFile.grid.transform;
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;

            rHallOfLegendsCellHonor cell = newObj.GetComponent<rHallOfLegendsCellHonor>();
            Singleton<cHallOfLegends>.Instance.SetPlayersCellHeight(cell.bg.height);
            // The player's own row, matched by name, is highlighted and loses its scout and
            // champions buttons. Other rows get localized labels for those buttons.
            if (Singleton<cData>.Instance.PlayerData.PlayerName != null && Singleton<cData>.Instance.PlayerData.PlayerName.Equals(player.PlayerName))
            {
                Color myPlayerColor = new Color(1.0f, 0.5f, 0.0f);
                cell.LeaderBoardPosition.color = myPlayerColor;
                cell.PlayerName.color = myPlayerColor;
                cell.HonorPts.color = myPlayerColor;
                cell.Level.color = myPlayerColor;
                cell.greenCircle.SetActive(true);
                NGUITools.SetActive(cell.ScoutButton, false);
                NGUITools.SetActive(cell.ChampionsButton, false);
            }
            else
            {
                Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", cell.ScoutBtnText);
                Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONS", cell.ChampionsBtnText);
            }
            cell.LeaderBoardPosition.text = leaderBoardPosition.ToString();
            cell.PlayerName.text = player.PlayerName;
            // Level and honor values missing from the reply are -1 in mSocialData, so such a row
            // shows "-1".
            cell.Level.text = player.PlayerLevel.ToString();
            cell.HonorPts.text = player.PlayerHonorPoints.ToString();
            leaderBoardPosition++;
        }
        Singleton<cHallOfLegends>.Instance.CachedReferenceFile.grid.repositionNow = true;
		Singleton<cHallOfLegends>.Instance.CachedReferenceFile.scrollView.ResetPosition ();
    }

	/// <summary>
	/// Called from OpenTab, with only the arrow leading to the other tab set active.
	/// </summary>
	public void TogglePaginationButtons(bool isLeftActive,bool isRightActive){

		NGUITools.SetActive (Singleton<cHallOfLegends>.Instance.CachedReferenceFile.leftButton,isLeftActive);
		NGUITools.SetActive (Singleton<cHallOfLegends>.Instance.CachedReferenceFile.rightButton,isRightActive);
	}
    
    public void Close()
    {
        // Destroying the reference's GameObject removes the whole menu together with its cells.
        Destroy(Singleton<cHallOfLegends>.Instance.CachedReferenceFile.gameObject);
		Singleton<cHUD>.Instance.EnableHud (false);
    }

	/// <summary>
	/// Also resets the title to the alliances heading, since the label belongs to the alliance tab.
	/// </summary>
	public void ShowNoAllianceFoundLabel(){

		NGUITools.SetActive(Singleton<cHallOfLegends>.Instance.CachedReferenceFile.noAlliancesFoundLbl.gameObject, true);
        Singleton<cHallOfLegends>.Instance.CachedReferenceFile.noAlliancesFoundLbl.text = Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCES_FOUND"); 
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEADLY_ALLIANCES", Singleton<cHallOfLegends>.Instance.CachedReferenceFile.dialogTitle);
	}

    public void HideNoAllianceFoundLabel()
    {
		NGUITools.SetActive(Singleton<cHallOfLegends>.Instance.CachedReferenceFile.noAlliancesFoundLbl.gameObject,false);
    }
}
