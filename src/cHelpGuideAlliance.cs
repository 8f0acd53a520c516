/*
 * Builds the alliance titles help dialog, with one grid row per rank entry in the game's alliance
 * settings. Each row shows a localized title, requirement, supply limit and supply quality. Open
 * clones the dialog, parents it under the my-alliance view, caches the two fonts from its
 * reference component, sets the header labels and fills the grid. The cached fonts are used while
 * the rows are filled. Close clears them and tells cMyAlliance the help is gone.
 */
using System.Collections.Generic;
using UnityEngine;

public class cHelpGuideAlliance : Singleton<cHelpGuideAlliance> 
{
    private GameObject menu;
    private UIFont numbersFont;
    private UIFont textFont;

	public cHelpGuideAlliance ()
	{}



    public void Open ()
    {
        menu = CreateNewCloneFromPrefab(Resources.Load("HelpGuideAlliancesDialog"));

        // Pushing with Close lets the view stack's back action run the same teardown as the close
        // button.
        Singleton<cViewStack>.Instance.PushView(menu, Close);

        menu.transform.parent = Singleton<cMyAllianceView>.Instance.Menu;
        menu.transform.localScale = Vector3.one;
        menu.transform.localPosition = Vector3.zero;

        rHelpAlliances menuReferenceFile = menu.GetComponent<rHelpAlliances>();
        // The fonts are cached in fields because SetLocalizedRequirements swaps fonts per row and
        // only receives the label.
        numbersFont = menuReferenceFile.numbersFont;
        textFont = menuReferenceFile.textFont;

        SetLabels(menuReferenceFile);
        AddHelpCells(menuReferenceFile);
    }

    private void SetLabels (rHelpAlliances referenceFile)
    {
        referenceFile.dialogTitle.text = GetLocalizedStringForKey("KEY_ALLIANCE_TITLES_GUIDE");
        referenceFile.dialogText.text = GetLocalizedStringForKey("KEY_ALLIANCE_HELP_TEXT");
        
        referenceFile.Title.text = GetLocalizedStringForKey("KEY_TITLE");
        referenceFile.requirements.text = GetLocalizedStringForKey("KEY_REQUIREMENTS");
        referenceFile.supplyQuality.text = GetLocalizedStringForKey("KEY_SUPPLY_QUALITY");
        referenceFile.supplyLimit.text = GetLocalizedStringForKey("KEY_SUPPLY_LIMIT");
    }

    private void AddHelpCells (rHelpAlliances menuReferenceFile)
    {
        Object prefab = Resources.Load("HelpCellAlliances");
        List<object> titlesList = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray;

        Dictionary<string, object> titleData = null;

        for (int i=0 ; i<titlesList.Count; i++)
        {
            // Each entry is read as a string-keyed dictionary; the as-cast yields null for an
            // entry of any other type.
            titleData = titlesList[i] as Dictionary<string, object>;
            GameObject cell = CreateNewCloneFromPrefab(prefab);
            cell.transform.parent = menuReferenceFile.grid.transform;
            cell.transform.localScale = Vector3.one;
            cell.transform.localPosition = Vector3.zero;

            rHelpCell cellReferenceFile = cell.GetComponent<rHelpCell>();
            cellReferenceFile.titleLbl.text = GetLocalizedTitleString(titleData);
            SetLocalizedRequirements(titleData, cellReferenceFile.requirementLbl);
            cellReferenceFile.supplyLimitLbl.text = GetSupplyLimit(titleData);
            cellReferenceFile.supplyQualityLbl.text = GetSupplyQuality(titleData);
        }
        // Asks the grid to lay out the new children on its next update, rather than leaving them
        // all at the zero position set above.
        menuReferenceFile.grid.repositionNow = true;
    }
    
    public void Close ()
    {
        Destroy(menu);
        textFont = null;
        numbersFont = null;
        GenericHelper.FreeMemory();

        // cMyAlliance is told last, after the dialog and fonts are released.
        Singleton<cMyAlliance>.Instance.HelpClosed();
    }

    private GameObject CreateNewCloneFromPrefab(Object Prefab)
    {
        return Instantiate(Prefab) as GameObject;
    }

    /// <summary>
    /// The integer under i484 picks the requirement type. Values 1 and 2 show fixed localized text
    /// in the text font, and 3 shows the war point threshold in the numbers font. Any other value
    /// leaves the label as the prefab made it.
    /// </summary>
    private void SetLocalizedRequirements (Dictionary<string, object> dict, UILabel label)
    {
        switch (GenericHelper.GetInt("i484", dict))
        {
            case 1:
                label.text = GetLocalizedStringForKey("KEY_ALLIANCE_CREATION");
                label.ambigiousFont = textFont;
                break;
            case 2:
                label.text = GetLocalizedStringForKey("KEY_APPOINTMENT");
                label.ambigiousFont = textFont;
                break;
            case 3:
                label.text = GetWarpointsAsString(dict);
                label.ambigiousFont = numbersFont;
                // The number style uses size 23 and sits 2.4 local units lower than the prefab
                // position.
                label.fontSize = 23;
                Vector3 pos = label.transform.localPosition;
                pos.y -= 2.4f;
                label.transform.localPosition = pos;
                break;
            default:
                break;
        }
    }
    
    private string GetSupplyLimit (Dictionary<string, object> dict)
    {
        return GenericHelper.GetInt("i538", dict).ToString();
    }

    /// <summary>
    /// Maps 1, 2 and 3 to normal, good and high. Any other value yields null, which becomes the
    /// label text.
    /// </summary>
    private string GetSupplyQuality (Dictionary<string, object> dict)
    {
        switch(GenericHelper.GetInt("i496", dict))
        {
            case 3:
                return GetLocalizedStringForKey("KEY_HIGH");
            case 1:
                return GetLocalizedStringForKey("KEY_NORMAL");
            case 2:
                return GetLocalizedStringForKey("KEY_GOOD");
            default:
                return null;
        }
    }

    private string GetWarpointsAsString (Dictionary<string, object> dict)
    {
        int val = GenericHelper.GetInt("i494", dict);
        // Values above 1000 are shown in thousands using integer division. So 2500 gives "2k" and
        // 1999 gives "1k", while 1000 itself stays "1000".
        return val>1000 ? (val/1000).ToString() + "k" : val.ToString();
    }

    private string GetLocalizedTitleString (Dictionary<string, object> dict)
    {
        // The stored name is upper-cased and prefixed, so "abc" is looked up as "KEY_ABC".
        string id = "KEY_" + GenericHelper.GetString("i493", dict).ToUpper();
        return Singleton<cLocale>.Instance.GetString(id);
    }

    private string GetLocalizedStringForKey (string key)
    {
        return Singleton<cLocale>.Instance.GetString(key);
    }
}
