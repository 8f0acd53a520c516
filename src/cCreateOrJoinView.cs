/*
 * Shows the create-or-join menu as a child of a caller-given transform. Open creates the data
 * holder lazily and Close discards it. ShowCreateOrJoinMenu pushes the clone onto the view stack
 * and activates it. HideCreateOrJoinMenu only deactivates it, so it can be shown again without
 * being rebuilt.
 */
using UnityEngine;

public class cCreateOrJoinView : Singleton<cCreateOrJoinView> {


    private mCreateOrJoinAllianceData viewData;

    protected cCreateOrJoinView(){}

    public void Open (Transform parentTransform)
    {
        if(viewData == null) {
            viewData = new mCreateOrJoinAllianceData();
        }

        // Reading ClonedMenuObject here instantiates the prefab, so the show step has to run
        // before the clone is parented.
        ShowCreateOrJoinMenu();
        viewData.ClonedMenuObject.transform.parent = parentTransform;
        viewData.ClonedMenuObject.transform.localScale = Vector3.one;
        viewData.ClonedMenuObject.transform.localPosition = Vector3.zero;
        SetLabels();
    }
    
    private void SetLabels() {
        viewData.ReferenceFile.joinBtnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_JOIN_ALLIANCE");
        viewData.ReferenceFile.CreateBtnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CREATE_ALLIANCE");

        viewData.ReferenceFile.phrase1.text = Singleton<cLocale>.Instance.GetString("KEY_CREATE_OR_JOIN_MENU_PHRASE_ONE");
        viewData.ReferenceFile.phrase2.text = Singleton<cLocale>.Instance.GetString("KEY_CREATE_OR_JOIN_MENU_PHRASE_TWO");
        viewData.ReferenceFile.phrase3.text = Singleton<cLocale>.Instance.GetString("KEY_CREATE_OR_JOIN_MENU_PHRASE_THREE");
    }

    public void ShowCreateOrJoinMenu ()
    {
       // A back action on the view stack goes to cCreateOrJoinAlliance.Close, not to this class's
       // Close.
       Singleton<cViewStack>.Instance.PushView(viewData.ClonedMenuObject, Singleton<cCreateOrJoinAlliance>.Instance.Close);
       NGUITools.SetActive(viewData.ClonedMenuObject, true);
    }

    public void HideCreateOrJoinMenu ()
    {
        NGUITools.SetActive(viewData.ClonedMenuObject, false);
    }

    /// <summary>
    /// Nulling viewData makes the next Open build a fresh data holder and clone.
    /// </summary>
    public void Close ()
    {
        Destroy(viewData.ClonedMenuObject);
        viewData = null;
    }
}
