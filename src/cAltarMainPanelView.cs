/*
 * Builds the Altar of Heroes panel and keeps it in step with the selected tab. Open loads the
 * "AltarMainPanel" prefab from Resources, attaches it to the HUD camera, registers it with the
 * view stack and caches its rAltarMainPanel component. Every later method reads that cached
 * component. The four Show*Background methods each show one tab's pair of foreground textures and
 * mark that tab's button as selected. After Close the cached component is null, so any of these
 * methods called then throws a NullReferenceException, until Open runs again.
 */
using UnityEngine;

/// <summary>
/// MonoBehavior for View of Altar of Heroes Panel
/// </summary>
public class cAltarMainPanelView : Singleton<cAltarMainPanelView> 
{
	/// <summary>
	/// Component on the instantiated prefab that holds every label, texture and button this view
	/// touches. It is set in Open and cleared in Close.
	/// </summary>
	private rAltarMainPanel altarMainPanelRef;
	private GameObject altarOfHeroes = null;
	
	// Constructor sets class instance to itself
	protected cAltarMainPanelView() 
	{
	}
	
	// Opens the Altar of heroes 
	public void Open()
	{
        altarOfHeroes = Instantiate(Resources.Load("AltarMainPanel")) as GameObject;
        // The view stack is given the controller's CloseAltarOfHeroes as its close callback, not
        // this class's Close. That callback restores the camera, tween and market state and then
        // calls Close itself, while Close on its own only destroys the panel.
        cViewStack.Instance.PushView(altarOfHeroes, cAltarMainPanel.Instance.CloseAltarOfHeroes);

		// Setting transform.parent keeps the world transform, so the local position and scale are
		// reset afterwards to put the panel at the camera origin at unit scale.
		altarOfHeroes.transform.parent = cHUD.Instance.hudRefs.camera.transform;
		altarOfHeroes.transform.localPosition = Vector3.zero;
		altarOfHeroes.transform.localScale = Vector3.one;
		
		altarMainPanelRef = altarOfHeroes.GetComponent<rAltarMainPanel>();
		// The controller's flag is raised here, and CloseAltarOfHeroes lowers it again.
		cAltarMainPanel.Instance.IsAltarOpen = true;

		// This has to run after the component is cached above, because every label it sets is read
		// through altarMainPanelRef.
		LocalizeAllLabels();
	}
	
	// Localize all the title labels on AltarMainPanel
	public void LocalizeAllLabels()
	{
		cLocale.Instance.SetLabelString("KEY_ALTAR_OF_HEROES", altarMainPanelRef.titleLabel);
		cLocale.Instance.SetLabelString("KEY_ASSIGN", altarMainPanelRef.assignButtonLabel);
		cLocale.Instance.SetLabelString("KEY_ENHANCE", altarMainPanelRef.enhanceButtonLabel);
		cLocale.Instance.SetLabelString("KEY_EVOLVE", altarMainPanelRef.evolveButtonLabel);
		cLocale.Instance.SetLabelString("KEY_SUMMON", altarMainPanelRef.summonButtonLabel);
	}
	
	// Closes the Altar of Heroes
	public void Close()
	{		
		// altarMainPanelRef.gameObject is the same object that was instantiated in Open, so
		// destroying it removes the whole panel.
		altarOfHeroes = null;
		Destroy(altarMainPanelRef.gameObject);
		altarMainPanelRef = null;
	}
	
	/// <summary>
	/// The four Show methods mirror each other: one foreground pair is turned on and the other
	/// three are turned off, and one button is selected while the rest are not. A new tab needs a
	/// line added to each of them.
	/// </summary>
	public void ShowAssignBackground()
	{
		EnableChampionsBackground(true);
		EnableEnhanceBackground(false);
		EnableEvolveBackground(false);
		EnableSummonBackground(false);
		
		UpdateAltarButton(altarMainPanelRef.assignButton, altarMainPanelRef.assignButtonLabel, true);
		UpdateAltarButton(altarMainPanelRef.enhanceButton, altarMainPanelRef.enhanceButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.evolveButton, altarMainPanelRef.evolveButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.summonButton, altarMainPanelRef.summonButtonLabel, false);
	}
	
	public void ShowEnhanceBackground()
	{
		EnableChampionsBackground(false);
		EnableEnhanceBackground(true);
		EnableEvolveBackground(false);
		EnableSummonBackground(false);

		UpdateAltarButton(altarMainPanelRef.assignButton, altarMainPanelRef.assignButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.enhanceButton, altarMainPanelRef.enhanceButtonLabel, true);
		UpdateAltarButton(altarMainPanelRef.evolveButton, altarMainPanelRef.evolveButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.summonButton, altarMainPanelRef.summonButtonLabel, false);
	}
	
	public void ShowEvolveBackground()
	{
		EnableChampionsBackground(false);
		EnableEnhanceBackground(false);
		EnableEvolveBackground(true);
		EnableSummonBackground(false);
		
		UpdateAltarButton(altarMainPanelRef.assignButton, altarMainPanelRef.assignButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.enhanceButton, altarMainPanelRef.enhanceButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.evolveButton, altarMainPanelRef.evolveButtonLabel, true);
		UpdateAltarButton(altarMainPanelRef.summonButton, altarMainPanelRef.summonButtonLabel, false);
	}
	
	public void ShowSummonBackground()
	{
		EnableChampionsBackground(false);
		EnableEnhanceBackground(false);
		EnableEvolveBackground(false);
		EnableSummonBackground(true);
		
		UpdateAltarButton(altarMainPanelRef.assignButton, altarMainPanelRef.assignButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.enhanceButton, altarMainPanelRef.enhanceButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.evolveButton, altarMainPanelRef.evolveButtonLabel, false);
		UpdateAltarButton(altarMainPanelRef.summonButton, altarMainPanelRef.summonButtonLabel, true);
	}
	
	public void UpdateAltarButton(UIButton button, UILabel buttonLabel, bool state)
	{
		// Only the button's normal sprite and the label colour change. When state is true they are
		// "altar_tabSelected" and the selected colour, otherwise "altar_tab" and the unselected
		// colour.
		if(state == true)
		{
			button.normalSprite = "altar_tabSelected";
			GenericHelper.SetSelectedTabTextColor(buttonLabel);
		}
		else
		{
			button.normalSprite = "altar_tab";
			GenericHelper.SetUnselectedTabTextColor(buttonLabel);
		}
	}
	
	public void EnableChampionsBackground(bool enable)
	{
		// Both textures of a tab are always switched together, through NGUITools.SetActive on
		// their GameObjects.
		NGUITools.SetActive(altarMainPanelRef.championsForeground1.gameObject, enable);
		NGUITools.SetActive(altarMainPanelRef.championsForeground2.gameObject, enable);
	}
	
	public void EnableEnhanceBackground(bool enable)
	{
		NGUITools.SetActive(altarMainPanelRef.enhanceForeground1.gameObject, enable);
		NGUITools.SetActive(altarMainPanelRef.enhanceForeground2.gameObject, enable);
	}

	public void EnableEvolveBackground(bool enable)
	{
		NGUITools.SetActive(altarMainPanelRef.evolveForeground1.gameObject, enable);
		NGUITools.SetActive(altarMainPanelRef.evolveForeground2.gameObject, enable);
	}

	public void EnableSummonBackground(bool enable)
	{
		NGUITools.SetActive(altarMainPanelRef.summonForeground1.gameObject, enable);
		NGUITools.SetActive(altarMainPanelRef.summonForeground2.gameObject, enable);
	}
	
	public void UpdateResourceLabels()
	{
		// The current gold and gem values are copied once per call, so the labels stay stale until
		// this runs again.
		altarMainPanelRef.goldLabel.text = cData.Instance.PlayerData.Gold.ToString();
		altarMainPanelRef.gemsLabel.text = cData.Instance.PlayerData.Gems.ToString();
	}
	
	public void EnableAllButtons(bool state)
	{
		// The close button is included too, so passing false also removes the way out of the altar
		// through its close button.
		altarMainPanelRef.assignButton.isEnabled = state;
		altarMainPanelRef.enhanceButton.isEnabled = state;
		altarMainPanelRef.evolveButton.isEnabled = state;
		altarMainPanelRef.summonButton.isEnabled = state;
		altarMainPanelRef.closeButton.isEnabled = state;
	}
	
	/////////////////////////////////////////
	// Properties
	/////////////////////////////////////////
	
	// Returns an instance of AltarMainPanel object
	public rAltarMainPanel AltarMainPanelRef
	{
		// Returns null before Open and after Close.
		get { return altarMainPanelRef; }
	}
}
