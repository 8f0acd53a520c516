/*
 * Runs the entry screen for players who can create or join an alliance. Each choice requires a
 * minimum player level from game settings. When the level is enough, this menu is hidden and
 * cSearchAlliances or cCreateAlliance opens. When cCreateAlliance closes in Create context it
 * calls ASubMenuWasClosed, which closes this screen if the player now has a guild id and otherwise
 * shows the menu again.
 */
using System.Collections.Generic;
using UnityEngine;

public class cCreateOrJoinAlliance : Singleton<cCreateOrJoinAlliance>
{

    protected cCreateOrJoinAlliance() {}

	public void Open(Transform parentTransform){
        Singleton<cCreateOrJoinView>.Instance.Open(parentTransform);
	}

    public void JoinAllianceClicked() {
        // A level equal to the minimum is allowed, since the test is strictly less than.
        if (PlayerLevelIsTooLowToJoinAlliance()) {
            ShowLevelTooLowForKeyDialog("KEY_LEVEL_TOO_LOW_TO_JOIN_ALLIANCE", Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMinJoinLevel);
        }
        else {
            OpenJoinMenu();
        }
    }

    public void CreateAllianceClicked() {
        if (PlayerLevelIsTooLowToCreateAlliance()) {
            ShowLevelTooLowForKeyDialog("KEY_LEVEL_TOO_LOW_TO_CREATE_ALLIANCE", Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMinCreateLevel);
        }  else {
            OpenCreateMenu();
        }
    }

    // <1> OPEN THE NEXT MENU
    private void OpenJoinMenu() {
        Singleton<cCreateOrJoinView>.Instance.HideCreateOrJoinMenu();
        Singleton<cSearchAlliances>.Instance.Open(cSearchAlliances.SearchMenuContext.OpenedFromCreateOrJoinAlliance);
    }

    private void OpenCreateMenu() {
        Singleton<cCreateOrJoinView>.Instance.HideCreateOrJoinMenu();
        // The create menu is parented under the embassy menu and opened in Create context, so its
        // Close returns here.
        Singleton<cCreateAlliance>.Instance.Open(Singleton<cAllianceEmbassy>.Instance.Menu.transform, cCreateAlliance.CreateMenuContext.Create);
    }

    // <2> WE HAVE RETURNED FROM THE NEXT MENU - OPEN EITHER THE USUAL DIALOG OR THE CURRENT THING.
    public void ASubMenuWasClosed()
    {
        // CASE 1 PLAYER JOINED AN ALLIANCE DONT OPEN THIS.
        if (PlayerIsAnAllianceMember()) {
           // Membership is judged only by GuildId being non-null.
           Close();
        }
        // CASE 2 
        else {
            Singleton<cCreateOrJoinView>.Instance.ShowCreateOrJoinMenu();    
        }
    
    }

    /// <summary>
    /// Closes the view and tells cAllianceEmbassy that this screen has closed.
    /// </summary>
    public void Close() {
        Singleton<cCreateOrJoinView>.Instance.Close();
        GenericHelper.FreeMemory();
        Singleton<cAllianceEmbassy>.Instance.CreateOrJoinClosed();
    }

    // BOOLEAN  CONDITIONS

    private bool PlayerIsAnAllianceMember() {
        if (Singleton<cData>.Instance.PlayerData.GuildId == null) return false;
        return true;
    }

    private bool PlayerLevelIsTooLowToCreateAlliance() {
        if (Singleton<cData>.Instance.PlayerData.Level < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMinCreateLevel) {
           return true;
        }
        return false;
    }

    private bool PlayerLevelIsTooLowToJoinAlliance() {
        if (Singleton<cData>.Instance.PlayerData.Level < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMinJoinLevel) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The required level is passed under FMT_LEVEL to format the localized message; the title uses
    /// KEY_SORRY.
    /// </summary>
    private void ShowLevelTooLowForKeyDialog(string key, int levelContext) {
        Dictionary<string,string> dict = new Dictionary<string, string>();
        dict.Add("FMT_LEVEL", levelContext.ToString());
        string levelReqdText = Singleton<cLocale>.Instance.GetStringWithFormat(key, dict);
        string ohNoText = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
        Singleton<cCommonDialog>.Instance.ShowText(ohNoText , levelReqdText, cCommonDialog.dialogButtonType.Ok, null);
    }
}
