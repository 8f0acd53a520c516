/*
 * Runs a tabbed base-market dialog on top of the market screen. OpenBaseDlg takes the rBaseMarket
 * component from the market's baseMenu and pushes that menu onto cViewStack with BackToMain as its
 * back action. It also marks the buildings tab as current and lets cBaseView open the dialog one
 * frame later. Each Load method closes the shown tab, records the new one in currentTab, restyles
 * the four tab buttons, and defers the cBaseView load by a frame. SelectTab reads baseMarketRef,
 * which is assigned only in OpenBaseDlg, so that method must run before any tab switch.
 */
using UnityEngine;
using System.Collections;

public class cBase : Singleton<cBase>
{

    /// <summary>
    /// Tab identifiers; None is the value before the dialog has first been opened.
    /// </summary>
    public enum CurrentTab
    {
        None,
        baseBuildings,
        defence,
        decores,
        floors,
    }

    /// <summary>
    /// Shared by the Load methods and SelectTab. It is what makes a second click on the active tab
    /// do nothing.
    /// </summary>
    public CurrentTab currentTab = CurrentTab.None;
    /// <summary>
    /// Sprite name assigned to a tab button's normalSprite to show it as selected; normalTabName is
    /// the sprite for every other tab.
    /// </summary>
    private string selectedTabName = "selectedTab";
    private string normalTabName = "normalTab";
    /// <summary>
    /// Set on each OpenBaseDlg call, and null before the first one.
    /// </summary>
    public rBaseMarket baseMarketRef;

    protected cBase()
    {
    }

    public void OpenBaseDlg()
    {
        // The component lookup runs every time the dialog opens, so the reference follows whatever
        // baseMenu the market currently holds.
        baseMarketRef = Singleton<cMarket>.Instance.marketRef.baseMenu.GetComponent<rBaseMarket>();
        Singleton<cViewStack>.Instance.PushView(Singleton<cMarket>.Instance.marketRef.baseMenu, BackToMain);

        // Setting this without calling SelectTab means a later LoadBaseBuildings call returns
        // early and does not reload the tab.
        currentTab = CurrentTab.baseBuildings;

        StartCoroutine(OpenBaseMArketCoroutine());
    }

    /// <summary>
    /// Waits one frame with yield return null, then has cBaseView open the dialog and calls Hide on
    /// SNSLoader.
    /// </summary>
    IEnumerator OpenBaseMArketCoroutine()
    {
        yield return null;
        Singleton<cBaseView>.Instance.OpenBaseDlg();
        Singleton<SNSLoader>.Instance.Hide();
    }

    /// <summary>
    /// Registered as the view-stack back action. It closes the tab and hides baseMenu before
    /// deciding where to return.
    /// </summary>
    public void BackToMain()
    {
        Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);

        CloseTab();

        NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.baseMenu, false);

        // When a quest is open, the whole market main dialog closes. Otherwise the main dialog is
        // re-enabled and memory is freed.
        if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
        {
            Singleton<cMarket>.Instance.CloseMarketMainDialog();
        }
        else
        {
            Singleton<cMarket>.Instance.EnableMarketMainDialog();
            GenericHelper.FreeMemory();
        }
    }

    /// <summary>
    /// Closes the cBaseView dialog only. It does not hide baseMenu or change currentTab.
    /// </summary>
    public void CloseBaseDlg()
    {
        Singleton<cBaseView>.Instance.CloseBaseDlg();

        GenericHelper.FreeMemory();
    }

    public void CloseTab()
    {
        Singleton<cBaseView>.Instance.CloseTab();
    }

    /// <summary>
    /// Switches to the buildings tab; the other three Load methods follow the same steps for their
    /// own tab.
    /// </summary>
    public void LoadBaseBuildings()
    {
        // Returning here prevents a repeated click from closing and rebuilding the tab that is
        // already shown.
        if (currentTab == CurrentTab.baseBuildings)
            return;

        Singleton<cBaseView>.Instance.CloseTab();
        currentTab = CurrentTab.baseBuildings;
        SelectTab();
        StartCoroutine(OpenBuildingsCoroutine());
    }

    public void LoadDefenceBuildings()
    {
        if (currentTab == CurrentTab.defence)
            return;

        Singleton<cBaseView>.Instance.CloseTab();
        currentTab = CurrentTab.defence;
        SelectTab();
        StartCoroutine(OpenDefenceCoroutine());
    }

    public void LoadDecors()
    {
        if (currentTab == CurrentTab.decores)
            return;

        Singleton<cBaseView>.Instance.CloseTab();
        currentTab = CurrentTab.decores;
        SelectTab();
        StartCoroutine(OpenDecoreCoroutine());
    }

    public void LoadFloors()
    {
        if (currentTab == CurrentTab.floors)
            return;

        Singleton<cBaseView>.Instance.CloseTab();
        currentTab = CurrentTab.floors;
        SelectTab();
        StartCoroutine(OpenFloorCoroutine());
    }

    #region Tab Methods
    /// <summary>
    /// Exactly one of the four tabs receives the selected sprite and label colour, and the other
    /// three are reset. For example, defence gives baseDefenceTab "selectedTab" and the other three
    /// buttons "normalTab". If currentTab is None, nothing changes.
    /// </summary>
    public void SelectTab()
    {
        if (currentTab == CurrentTab.baseBuildings)
        {
            baseMarketRef.baseBuildingTab.normalSprite = selectedTabName;
            baseMarketRef.baseDefenceTab.normalSprite = normalTabName;
            baseMarketRef.baseDecoreTab.normalSprite = normalTabName;
            baseMarketRef.baseFloorsTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(baseMarketRef.baseBuildingTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseDefenceTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseDecoreTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseFloorsTabLabel);
        }
        else if (currentTab == CurrentTab.defence)
        {
            baseMarketRef.baseDefenceTab.normalSprite = selectedTabName;
            baseMarketRef.baseBuildingTab.normalSprite = normalTabName;
            baseMarketRef.baseDecoreTab.normalSprite = normalTabName;
            baseMarketRef.baseFloorsTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(baseMarketRef.baseDefenceTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseBuildingTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseDecoreTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseFloorsTabLabel);
        }
        else if (currentTab == CurrentTab.decores)
        {
            baseMarketRef.baseDecoreTab.normalSprite = selectedTabName;
            baseMarketRef.baseDefenceTab.normalSprite = normalTabName;
            baseMarketRef.baseBuildingTab.normalSprite = normalTabName;
            baseMarketRef.baseFloorsTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(baseMarketRef.baseDecoreTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseDefenceTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseBuildingTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseFloorsTabLabel);
        }
        else if (currentTab == CurrentTab.floors)
        {
            baseMarketRef.baseFloorsTab.normalSprite = selectedTabName;
            baseMarketRef.baseDefenceTab.normalSprite = normalTabName;
            baseMarketRef.baseDecoreTab.normalSprite = normalTabName;
            baseMarketRef.baseBuildingTab.normalSprite = normalTabName;

            GenericHelper.SetSelectedTabTextColor(baseMarketRef.baseFloorsTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseBuildingTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseDecoreTabLabel);
            GenericHelper.SetUnselectedTabTextColor(baseMarketRef.baseDefenceTabLabel);
        }
    }
    #endregion

    #region Coroutines

    /// <summary>
    /// Defers the load by one frame so it runs after the tab close and restyle done in the same
    /// call, then calls Hide on SNSLoader.
    /// </summary>
    IEnumerator OpenBuildingsCoroutine()
    {
        yield return null;
        Singleton<cBaseView>.Instance.LoadBaseBuildings();
        Singleton<SNSLoader>.Instance.Hide();
    }

    IEnumerator OpenDefenceCoroutine()
    {
        yield return null;
        Singleton<cBaseView>.Instance.LoadDefenceBuildings();
        Singleton<SNSLoader>.Instance.Hide();
    }

    IEnumerator OpenDecoreCoroutine()
    {
        yield return null;
        Singleton<cBaseView>.Instance.LoadDecors();
        Singleton<SNSLoader>.Instance.Hide();
    }

    IEnumerator OpenFloorCoroutine()
    {
        yield return null;
        Singleton<cBaseView>.Instance.LoadFloors();
        Singleton<SNSLoader>.Instance.Hide();
    }
    #endregion

    /// <summary>
    /// Passes the refresh straight through to cBaseView.
    /// </summary>
    public void RefreshLabels()
    {
        Singleton<cBaseView>.Instance.RefreshLabels();
    }
}
