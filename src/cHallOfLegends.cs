/*
 * Drives the leaderboard menu. Open builds a fresh mHallOfLegendsData, has cHallOfLegendsView
 * instantiate the menu, picks a tab and hooks the scroll callback. Each tab switch goes through
 * OpenTab, which clears the grid, shows the loader and asks cHallOfLegendsServer for a list. The
 * server's callbacks come back into the response methods here, which store the list in hOLData and
 * hand it to the view to build cells. hOLData is the shared state of the open menu: IsOpen reports
 * whether it is non-null, the view reads the menu references through CachedReferenceFile, and
 * Close sets it to null, so most members need Open to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DebugUtility = ForgeUtility.CsDebug.DebugUtility;

public class cHallOfLegends : Singleton<cHallOfLegends>
{
	private mHallOfLegendsData hOLData;

    public void Open()
    {
        // The data must exist before the view opens, because cHallOfLegendsView.Open stores the
        // menu's rHallOfLegends into it through CachedReferenceFile.
        hOLData = new mHallOfLegendsData();
        Singleton<cIso>.Instance.isUIOpen = true;
        Singleton<cHUD>.Instance.DisableHud(false);
		Singleton<cHallOfLegendsView>.Instance.Open();
		// Overrides the constructor's DEADLY_ALLIANCES default.
		hOLData.CurrentView = mHallOfLegendsData._CURRENT_VIEW_ENUM.HONOR_POINTS;
		// Both branches end up on the honor points tab, since NextClicked steps the counter, still 0, to it.
		if (!Singleton<cData>.Instance.GameData.IsSpyMode)
			OpenTab ();
		else
			NextClicked ();
		
		// Subscribes only after the view has opened, because the scroll view comes from the
		// MenuReferenceFile that the view's Open set.
		SetCallBack();
    }

    /// <summary>
    /// Rebuilds the menu from scratch. An alliance info panel opened from here is closed first.
    /// Close then drops hOLData, and Open creates new data and a new menu on the honor points tab.
    /// </summary>
    public void ReOpen()
    {
        if (Singleton<cAllianceInfo>.Instance.CurrentState == cAllianceInfo.AllianceInfoMenuState.OpenedFromHallOfLegends)
        {
            Singleton<cAllianceInfo>.Instance.Close();
        }
        Close();
        Open();
    }

    #region RESPONSE_CALLBACKS

    public void GetAllianceLBComplete(Dictionary<string, object> allianceDict)
    {

        // An empty dictionary only hides the loader. OpenTab has already emptied the grid, so
        // neither cells nor the no alliance label are shown.
        if (allianceDict.Count > 0)
        {
            hOLData.SetAllianceLBList(allianceDict);
            // The view sorts this same list in place by guild honor points before adding cells.
            Singleton<cHallOfLegendsView>.Instance.AddAllianceLeaderboardCells(hOLData.LeaderBoardList);
        }

        Singleton<SNSLoader>.Instance.Hide();

    }

    /// <summary>
    /// Reached when the reply lacks the guild dictionary or the request fails.
    /// </summary>
    public void GetAllianceLBError()
    {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cHallOfLegendsView>.Instance.ShowNoAllianceFoundLabel();
    }

    /// <summary>
    /// playersList is never null here, since cHallOfLegendsServer routes a missing list to
    /// GetPlayerLBError instead.
    /// </summary>
    public void GetPlayerLBComplete(List<object> playersList)
    {
        hOLData.SetPlayerLbList(playersList);
        Singleton<cHallOfLegendsView>.Instance.AddHonorLeaderboardCells(hOLData.LeaderBoardList);
        Singleton<SNSLoader>.Instance.Hide();
    }


    public void GetPlayerLBError()
    {
        Singleton<SNSLoader>.Instance.Hide();
    }

    #endregion

    #region PERFROM_ACTIONS
    public void AllianceInfoClicked(string allianceId)
    {
        // The state tag lets ReOpen and Close recognise a panel opened from this menu, so they can
        // close it or release its saved data.
        Singleton<cAllianceInfo>.Instance.Open(allianceId, cAllianceInfo.AllianceInfoMenuState.OpenedFromHallOfLegends);
    }

    /// <summary>
    /// Next and Prev step between the two views.
    /// </summary>
    public void NextClicked()
    {
		ChangeCurrentViewCounterByAmount(1);
		OpenTab ();
    }

    public void PrevClicked()
    {
        ChangeCurrentViewCounterByAmount(-1);
		OpenTab ();
    }

    /// <summary>
    /// Steps the counter modulo NUMBER_OF_VIEWS and casts it back to the enum. With two views, 0+1
    /// gives 1 (HONOR_POINTS) and 1+1 gives 2 % 2 = 0. For 0-1, C# gives -1 % 2 = -1, which
    /// Mathf.Abs turns into 1, so both directions wrap. This lands on the last view only while
    /// there are two views: with three, 0-1 would give 1.
    /// </summary>
    private void ChangeCurrentViewCounterByAmount(int amount)
    {
        hOLData.CurrentViewCounter = Mathf.Abs((hOLData.CurrentViewCounter + amount) % hOLData.NUMBER_OF_VIEWS);
        hOLData.CurrentView = (mHallOfLegendsData._CURRENT_VIEW_ENUM)hOLData.CurrentViewCounter;
    }

	/// <summary>
	/// Shows the tab named by CurrentView. It clears old cells and the empty label, starts the
	/// matching request, and enables just the arrow that leads to the other tab. Rows arrive later
	/// through the response callbacks.
	/// </summary>
	public void OpenTab(){

		// Next and Prev step from the view shown.
		hOLData.CurrentViewCounter = (int)hOLData.CurrentView;
		Singleton<cHallOfLegendsView>.Instance.RemoveCells();
        Singleton<cHallOfLegendsView>.Instance.HideNoAllianceFoundLabel();
		switch (hOLData.CurrentView)
		{
		case mHallOfLegendsData._CURRENT_VIEW_ENUM.DEADLY_ALLIANCES:
			OpenAllianceLeaderBoard();
			Singleton<cHallOfLegendsView>.Instance.TogglePaginationButtons (false,true);
			break;
		case mHallOfLegendsData._CURRENT_VIEW_ENUM.HONOR_POINTS:
			OpenHonorLeaderBoard();
			Singleton<cHallOfLegendsView>.Instance.TogglePaginationButtons (true,false);
			break;
		}

	}

    public void OpenAllianceLeaderBoard()
    {
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cHallOfLegendsServer>.Instance.GetAllianceLeaderBoardList();
    }

    public void OpenHonorLeaderBoard()
    {
        Singleton<SNSLoader>.Instance.Show();
        // This type string is the same key that SetPlayerLbList reads as PlayerHonorPoints. It is
        // also the server method's default.
        Singleton<cHallOfLegendsServer>.Instance.GetPlayerHonorLeaderBoardList("i3245");
    }

    public void ScoutBtnClicked(string userName)
    {
        Singleton<cIso>.Instance.GetUserInventory(userName);
    }

    public void SetCallBack()
    {
        // Uses +=, so each Open subscribes on the newly instantiated scroll view.
        hOLData.MenuReferenceFile.scrollView.onMomentumMove += RepositionIfTooLow;
    }

    /// <summary>
    /// Runs on each momentum move. When the content has moved below y = 0, it springs back to half
    /// a cell height using integer division. A 101 pixel cell gives y = 50, while the default 1 or
    /// an unmeasured -1 both give 0.
    /// </summary>
    public void RepositionIfTooLow()
    {
        Vector3 scrollViewLocalPos = hOLData.MenuReferenceFile.scrollView.transform.localPosition;
        if (scrollViewLocalPos.y < 0)
        {
            int cellHeight = 1;
            if (hOLData.CurrentView == mHallOfLegendsData._CURRENT_VIEW_ENUM.DEADLY_ALLIANCES)
            {
                cellHeight = hOLData.AllianceCellHeight;
            }
            else if (hOLData.CurrentView == mHallOfLegendsData._CURRENT_VIEW_ENUM.HONOR_POINTS)
            {
                cellHeight = hOLData.PlayersCellHeight;
            }
            scrollViewLocalPos.y = cellHeight / 2;
            SpringPanel.Begin(hOLData.MenuReferenceFile.scrollView.gameObject, scrollViewLocalPos, 15);
        }
    }

    #endregion
    /// <summary>
    /// Replies to cHallOfLegendsServer.GetOpponentChampions come back through ShowOpponentChampions
    /// below.
    /// </summary>
    public void ViewChampionsClicked(string opponentName)
    {
        Singleton<cViewChampionsDialog>.Instance.Open(opponentName);
    }

    /// <summary>
    /// Acts only on error code "5004" under "i8", by showing the error dialog. A missing code or
    /// any other value is not handled here.
    /// </summary>
    public void ShowOpponentChampions(Dictionary<string, object> resDict)
    {
        String errCode = GenericHelper.GetString("i8", resDict);
        if (errCode != null)
        {
            if (errCode.Equals("5004"))
            {
                ShowErrorViewOpponentChampionsCall();
                return;
            }
        }

    }

    public void ShowErrorViewOpponentChampionsCall()
    {
        Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_SORRY", cCommonDialog.dialogButtonType.Ok, null);
    }

    /// <summary>
    /// Order matters: the view closes through CachedReferenceFile, which reads hOLData, so it must
    /// run before hOLData is set to null. Calling Close while already closed fails on that read.
    /// </summary>
    public void Close()
    {
        Singleton<cHallOfLegendsView>.Instance.Close();
        Singleton<cHUD>.Instance.EnableHud(false);
		hOLData = null;
        ReleaseAllianceInfoData();
        Singleton<cIso>.Instance.isUIOpen = false;
        GenericHelper.FreeMemory();
    }

    #region ASSETS_PROVIDERS

    public bool IsOpen
    {
        get
        {
            if (hOLData != null)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Releases saved data only for a panel opened from this menu.
    /// </summary>
    private void ReleaseAllianceInfoData()
    {
        if (Singleton<cAllianceInfo>.Instance.CurrentState == cAllianceInfo.AllianceInfoMenuState.OpenedFromHallOfLegends)
        {
            Singleton<cAllianceInfo>.Instance.ReleaseSavedAllianceData();
        }
    }

	public rHallOfLegends CachedReferenceFile {
		get { 
			return hOLData.MenuReferenceFile;
		}
		set {
			hOLData.MenuReferenceFile = value;
		}
	}

	/// <summary>
	/// The constructor already loads this prefab, so the load here repeats only when the field is
	/// null.
	/// </summary>
	public UnityEngine.Object CachedAllianceCellObject (){

		if(hOLData.AllianceListCell == null)
			hOLData.AllianceListCell = Resources.Load ("HallOfLegendsCellGuilds");
		
		return hOLData.AllianceListCell;
	}
	
	public UnityEngine.Object CachedPlayersListCellObject (){
		
		if(hOLData.PlayersListCell == null)
			hOLData.PlayersListCell = Resources.Load ("HallOfLegendsCellHonor");
		
		return hOLData.PlayersListCell;
	}

	/// <summary>
	/// ---------------------------------------------------------VIEW SPECIFIC GETTERS AND SETTERS-----------------------------------------------------
	/// </summary>
	/// <param name="height">Height.</param>
	public void SetAllianceCellHeight(int height){
		// -1 marks an unset height, so only the first cell added after Open records it and later
		// calls are ignored.
		if (hOLData.AllianceCellHeight == -1)
			hOLData.AllianceCellHeight = height;
		
	}

	public void SetPlayersCellHeight(int height){
		// Same first write rule as SetAllianceCellHeight, for honor cells.
		if (hOLData.PlayersCellHeight == -1)
			hOLData.PlayersCellHeight = height;
		
	}

	#endregion
}
