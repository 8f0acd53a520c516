/*
 * Drives the alliance embassy screen. It builds the embassy frame and hands its body to one of two
 * sub-dialogs, depending on whether the player's guild id is set. Open flags the UI as open, hides
 * the HUD, builds and pushes the frame, then opens either the my-alliance view or the
 * create-or-join dialog. The currentOpenMenu field records which part is showing, and sub-dialogs
 * report back through CreateOrJoinClosed and MyAllianceInfoClosed. Close and CascadeClose read
 * that field to decide what to tear down, and viewData exists only between an open and the next
 * close.
 */
using UnityEngine;

public class cAllianceEmbassy : Singleton<cAllianceEmbassy> {

    public delegate void CallBackDelegate();

    public enum MenusEnum {
        None,
        AllianceEmbassy,
        CreateOrJoin,
        MyAllianceInfo,
        Create,
        Search,
        Message,
		MemberInfo,
		AllianceInfo
    }
    /// <summary>
    /// Holds the instantiated frame and its label references. It is null whenever the embassy is
    /// closed, so Menu and RefreshCurrencyLabels only work while it is open.
    /// </summary>
    private mAllianceEmbassyData viewData;
    /// <summary>
    /// None means closed; IsOpen, Close and ReloadAllianceEmbassy all test for it.
    /// </summary>
    private MenusEnum currentOpenMenu;

    protected cAllianceEmbassy() {}
    
    public void Open() 
    {
        Singleton<cIso>.Instance.isUIOpen = true;
        Singleton<cHUD>.Instance.DisableHud(false);
        Init();
        if(PlayerIsAnAllianceMember()) {
            OpenMyAllianceMenu();
        }
        else {
            OpenCreateOrJoinMenu();
        }
    }
    
    private void Init() {
        
        // Set before the submenu opens so the state leaves None at once; the submenu call
        // overwrites it right after.
        SetCurrentOpenMenu(MenusEnum.AllianceEmbassy);
        if(viewData == null) {
            viewData = new mAllianceEmbassyData();
        }
        // Registers the frame with the view stack so a back action runs CloseClicked, which tears
        // down the sub-dialog before the frame.
        Singleton<cViewStack>.Instance.PushView(viewData.Menu, this.CloseClicked);
        // Parenting under the HUD camera and resetting local scale and position places the frame
        // at the camera's origin at unit size.
        viewData.Menu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        viewData.Menu.transform.localScale = Vector3.one;
        viewData.Menu.transform.localPosition = Vector3.zero;
        viewData.ReferenceFile.embassyTitleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_THE_EMBASSY");
        viewData.ReferenceFile.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        viewData.ReferenceFile.gemsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
      
    }

    public void RefreshCurrencyLabels() {
        viewData.ReferenceFile.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        viewData.ReferenceFile.gemsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
    }

    private void OpenCreateOrJoinMenu() {
        Singleton<cCreateOrJoinAlliance>.Instance.Open(viewData.Menu.transform);
        SetCurrentOpenMenu(MenusEnum.CreateOrJoin);
    }

    private void OpenMyAllianceMenu() {
        Singleton<cMyAlliance>.Instance.Open(Singleton<cData>.Instance.PlayerData.GuildId);
        SetCurrentOpenMenu(MenusEnum.MyAllianceInfo);
    }

    /// <summary>
    /// Called when the create-or-join dialog closes. If a guild id is set by then, the player moves
    /// on to the my-alliance view; otherwise the whole embassy closes.
    /// </summary>
    public void CreateOrJoinClosed() {
        if(PlayerIsAnAllianceMember()) {
            OpenMyAllianceMenu();
        }
        else {
            Close();
        }
    }

    /// <summary>
    /// Reverse routing: a player who is still a member closes the embassy, while one whose guild id
    /// has been cleared is sent to create-or-join.
    /// </summary>
    public void MyAllianceInfoClosed() {
        if(PlayerIsAnAllianceMember()) {
            Close();
        }
        else {
            OpenCreateOrJoinMenu();
        }
    }

    public void SetCurrentOpenMenu(MenusEnum openedMenu) {
        currentOpenMenu = openedMenu;
    }

    /// <summary>
    /// The sub-dialog is closed first and then the frame. Close resets the state to None, so
    /// swapping the order would leave CascadeClose nothing to match.
    /// </summary>
    public void CloseClicked() {
        CascadeClose();
        Close();
    }

    public void Close() {
        // This guard makes repeated calls harmless once the embassy is closed.
        if(currentOpenMenu==MenusEnum.None) {
            return;
        }
        Destroy(viewData.Menu);
        viewData = null;
        GenericHelper.FreeMemory();
        Singleton<cIso>.Instance.isUIOpen = false;
        Singleton<cHUD>.Instance.EnableHud(false);
        SetCurrentOpenMenu(MenusEnum.None);
    }

    public GameObject Menu {
        get
        {
            return viewData.Menu;
        }
    }

    /// <summary>
    /// Closes whatever sub-dialog is showing. The embassy reopens only if the state reads None
    /// afterwards and the player has a guild id.
    /// </summary>
    public void ReloadAllianceEmbassy() 
    {
        CascadeClose();
        if((currentOpenMenu==MenusEnum.None) && (Singleton<cData>.Instance.PlayerData.GuildId!=null)) {
            Open();
        }
    }


    /// <summary>
    /// Only the sub-dialog matching the current state is closed; the state itself is left unchanged
    /// here.
    /// </summary>
    private void CascadeClose() {
        if(currentOpenMenu == MenusEnum.Create) {
            Singleton<cCreateAlliance>.Instance.Close();
        }
        if(currentOpenMenu == MenusEnum.Message){
            Singleton<cAllianceMessageDialog>.Instance.SetStateAndClose();
        }
        if(currentOpenMenu == MenusEnum.AllianceInfo) {
            Singleton<cAllianceInfo>.Instance.Close();
        }
        if(currentOpenMenu == MenusEnum.Search) {
            Singleton<cSearchAlliances>.Instance.Close();
        }
        if(currentOpenMenu == MenusEnum.CreateOrJoin) {
            Singleton<cCreateOrJoinAlliance>.Instance.Close();
        }
        else if(currentOpenMenu == MenusEnum.MyAllianceInfo) {
            Singleton<cMyAlliance>.Instance.Close();
        }
    }

    public void HandlePlayerPromotedOrDemotedEvent() {
    }

    private bool PlayerIsAnAllianceMember()
    {
        if (Singleton<cData>.Instance.PlayerData.GuildId == null)
        {
            return false;
        }
        return true;
    }

    public bool IsOpen
    {
        get
        {
            if(currentOpenMenu == MenusEnum.None) {
                return false;
            }
            return true;
        }
    }
}
