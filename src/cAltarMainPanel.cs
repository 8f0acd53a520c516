using UnityEngine;

/// <summary>
/// MonoBehavior for Altar of Heroes
/// </summary>
public class cAltarMainPanel : Singleton<cAltarMainPanel>
{
    /// <summary>
    /// Remembered at open so that close knows whether the Market dialog has to be enabled again.
    /// </summary>
    private bool isAltarOpenedThroughMarket = false;
    private bool isAltarOpen = false;
    /// <summary>
    /// None means no tab is shown; the Open*Tab methods return early when their tab is already
    /// current, so this has to be reset on close or the first tab would not open again.
    /// </summary>
    private CurrentTab currentTab = CurrentTab.None;
    private enum CurrentTab
    {
        None,
        Assign,
        Enhance,
        Evolve,
        Summon,
    };

    // Constructor sets class instance to itself
    protected cAltarMainPanel()
    {
    }

    // Opens the main Altar of Heroes
    public void OpenAltarOfHeroes(bool isOpenedThroughMarket = false)
    {
        // Tweens made while the altar is open do not start on their own; close sets this back to
        // AutoPlay.All.
        DG.Tweening.DOTween.defaultAutoPlay = DG.Tweening.AutoPlay.None;

        // Multi-touch is off while the altar is open and is turned back on in CloseAltarOfHeroes.
        UICamera lUICamera = UICamera.mainCamera.GetComponent<UICamera>();
        lUICamera.allowMultiTouch = false;

        isAltarOpenedThroughMarket = isOpenedThroughMarket;

        if (isAltarOpenedThroughMarket)
        {
            // Disable Market. It will be enabled after the Altar is closed.
            cMarket.Instance.DisableMarketMainDialog();
        }

        // IMPORTANT !!! : DISABLING POINTER EVENTS TO ALL 3D OBJECTS BY SETTING IN cVillageMapBackgroundPrefab
        cIso.Instance.isUIOpen = true;
        // The view has to exist before any tab or label can be set, because the tabs and resource
        // labels use its panel references.
        cAltarMainPanelView.Instance.Open();

        // The altar always opens on the Assign tab.
        OpenAssignTab();

        UpdateResourceLabels();
    }

    // Closes the main Altar of Heroes
    public void CloseAltarOfHeroes()
    {
        // Each setting changed in OpenAltarOfHeroes is undone here, in reverse: tween autoplay,
        // multi-touch, then the Market.
        DG.Tweening.DOTween.defaultAutoPlay = DG.Tweening.AutoPlay.All;

        UICamera lUICamera = UICamera.mainCamera.GetComponent<UICamera>();
        lUICamera.allowMultiTouch = true;

        // Check if Market was opened before AltarOfHeroes was called.
        if (isAltarOpenedThroughMarket)
        {
            // Market was disabled, see OpenAltarOfHeroes() function. Enabling Market now, after Altar is closed.
            cMarket.Instance.EnableMarketMainDialog();
        }

        // In tutorial mode the home screen coachmark is shown instead of the hub map and level-up
        // checks.
        if (cTutorial.Instance.IsTutorialMode())
        {
            // Show UI Coachmark on Home Screen
            cTutorial.Instance.AltarOfHeroClose();
        }
        else
        {
            cHubMapPanel.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
            cLevelUp.Instance.CheckForLevelUp();
        }

        cIso.Instance.isUIOpen = false;

        // The menu blocker is disabled in the next frame.
        cHUD.Instance.hudRefs.DisableMenuBlockerNextFrame();
        // The tab panels close before the view is destroyed, and currentTab goes back to None so
        // the next open can show Assign.
        CloseAllTabs();
        currentTab = CurrentTab.None;
        isAltarOpen = false;
        cAltarMainPanelView.Instance.Close();
    }

	public void UpdateResourceLabels()
	{
		cAltarMainPanelView.Instance.UpdateResourceLabels();
	}

    // Opens the Assign tab (Showing Champions panel)
    public void OpenAssignTab()
    {
        // Tapping the tab that is already open does nothing, so its panel is not closed and
        // rebuilt.
        if (currentTab == CurrentTab.Assign)
        {
            return;
        }
        
        // The current tab is set before CloseAllTabs; every tab method follows the same order of
        // close all, set background, then open panel.
        currentTab = CurrentTab.Assign;

        CloseAllTabs();

        cAltarMainPanelView.Instance.ShowAssignBackground();
        cChampionsPanel.Instance.OpenChampionsPanel();
    }

    // Opens the Enhance tab
    public void OpenEnhanceTab()
    {
        if (currentTab == CurrentTab.Enhance)
        {
            return;
        }

        currentTab = CurrentTab.Enhance;

        CloseAllTabs();
        cAltarMainPanelView.Instance.ShowEnhanceBackground();
        cEnhancePanel.Instance.Open();
    }

    // Opens the Evolve tab
    public void OpenEvolveTab()
    {
        if (currentTab == CurrentTab.Evolve)
        {
            return;
        }

        currentTab = CurrentTab.Evolve;

        CloseAllTabs();
        cAltarMainPanelView.Instance.ShowEvolveBackground();
        cEvolvePanel.Instance.Open();
    }

    // Opens the Summon tab
    public void OpenSummonTab()
    {
        if (currentTab == CurrentTab.Summon)
        {
            return;
        }
        
        currentTab = CurrentTab.Summon;
        
        CloseAllTabs();
        cAltarMainPanelView.Instance.ShowSummonBackground();
        cSummonPanel.Instance.OpenSummonPanel();
    }

    // Closes all the tabs irrespective of which one is open
    public void CloseAllTabs()
    {
        // Every panel's close is called even when it is not open, so each close must do no harm on
        // a closed panel.
        cChampionsPanel.Instance.CloseChampionsPanel();
        cEnhancePanel.Instance.Close();
        cEvolvePanel.Instance.Close();
        cSummonPanel.Instance.CloseSummonPanel();
    }

    // If state is true enable all buttons, else disable all buttons
    public void EnableAllAltarButtons(bool state)
    {
        cAltarMainPanelView.Instance.EnableAllButtons(state);
    }

    /////////////////////////////////////////
    // Properties
    /////////////////////////////////////////

    // If true altar of heroes is open, else false
    public bool IsAltarOpen
    {
        // The view sets this to true when it is created, and CloseAltarOfHeroes clears it.
        get { return isAltarOpen; }
        set { isAltarOpen = value; }
    }
}
