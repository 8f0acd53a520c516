/*
 * Builds and updates the settings dialog UI for cSettings. Open instantiates the prefab, pushes it
 * on the view stack, places it under the HUD camera, caches rSettings, fills the labels and
 * disables the HUD. Close destroys the dialog and enables the HUD again. The refresh methods swap
 * toggle sprites. Every member reads settingsRef, so they work only between Open and Close.
 */
using UnityEngine;

/// <summary>
/// The View Class for the Settings Dialog
/// </summary>
public class cSettingsView : Singleton<cSettingsView>
{
    private rSettings settingsRef;

    protected cSettingsView() {}

    public void Open(bool toggleMoreMenu = true)
    {
        GameObject settingsObj = (GameObject)GameObject.Instantiate(Resources.Load("Settings"));
        // The stack callback is the controller's CloseSettingsView rather than this Close, so
        // closing through the stack also saves prefs and clears the state before it reaches Close
        // here.
        Singleton<cViewStack>.Instance.PushView(settingsObj, Singleton<cSettings>.Instance.CloseSettingsView);
        // The local position and scale are reset after parenting, because assigning parent keeps
        // the world transform.
        settingsObj.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        settingsObj.transform.localPosition = Vector3.zero;
        settingsObj.transform.localScale = Vector3.one;
        settingsRef = settingsObj.GetComponent<rSettings>();

        Init();
        // The HUD is disabled after the UI is filled and re-enabled only in Close.
        Singleton<cHUD>.Instance.DisableHud(true);
    }

    public void Init()
    {
        LocalizeAllLabels();
        UpdatePlayerName();

        // Uses the same stored-email test as the recovery dialog. The grey colour is set only in
        // the placeholder case, so a real address keeps the prefab's colour.
        if (Singleton<cData>.Instance.PlayerData.EmailID != null && !Singleton<cData>.Instance.PlayerData.EmailID.Equals("5010") && !Singleton<cData>.Instance.PlayerData.EmailID.Equals(string.Empty))
        {
            settingsRef.emailLabel.text = Singleton<cData>.Instance.PlayerData.EmailID;
        }
        else
        {
            settingsRef.emailLabel.text = Singleton<cLocale>.Instance.GetString("KEY_EMAIL_NOT_REGISTERED");
            settingsRef.emailLabel.color = Color.grey;
        }

        // Shows GameData.RenameCost converted with ToString.
        settingsRef.renameCostLabel.text = Singleton<cData>.Instance.GameData.RenameCost.ToString();
        settingsRef.buildVersionLabel.text = "v1.0(2920)";
        // Both objects are deactivated on every open.
        settingsRef.serverEnvironmentLabel.gameObject.SetActive(false);
        settingsRef.devPanelButton.gameObject.SetActive(false);
    }

    public void LocalizeAllLabels()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_SETTINGS", settingsRef.titleLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER_ACCOUNT", settingsRef.recoverAccountLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL", settingsRef.setRecoverEmailBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_RENAME", settingsRef.renameBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_FEEDBACK", settingsRef.feedbackBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_HELP", settingsRef.helpBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_IGNORED_PLAYERS", settingsRef.ignoredUsersLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SOUNDFX", settingsRef.soundFXLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_NOTIFICATIONS", settingsRef.notificationLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_MUSIC", settingsRef.musicLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CHAT", settingsRef.chatLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LANGUAGE", settingsRef.languageButtonLabel);
    }

	//Closes this view, destroying any references and re-enabling the HUD
    public void Close()
    {
        Object.Destroy(settingsRef.gameObject);
        settingsRef = null;
        Singleton<cHUD>.Instance.EnableHud(true);
    }

    #region Button Actions

    public void RefreshSoundFXButtonState(bool buttonState)
    {
        // The UIButton is fetched from the toggle's GameObject on each call.
        UpdateToggleButtonImage(settingsRef.soundFXToggleBtn.GetComponent<UIButton>(), buttonState);
    }

    public void RefreshNotificationButtonState(bool buttonState)
    {
        UpdateToggleButtonImage(settingsRef.notificationsToggleBtn.GetComponent<UIButton>(), buttonState);
    }

    public void RefreshMusicButtonState(bool buttonState)
    {
        UpdateToggleButtonImage(settingsRef.musicToggleBtn.GetComponent<UIButton>(), buttonState);
    }

    public void RefreshChatButtonState(bool buttonState)
    {
        UpdateToggleButtonImage(settingsRef.chatToggleBtn.GetComponent<UIButton>(), buttonState);
    }

    public void UpdateToggleButtonImage(UIButton button, bool state)
    {
        // Only normalSprite changes: true selects settings_switchOn and false selects
        // settings_switchOff.
        if (state)
        {
            button.normalSprite = "settings_switchOn";
        }
        else
        {
            button.normalSprite = "settings_switchOff";
        }
    }

    public void UpdatePlayerName()
    {
        settingsRef.usernameLabel.text = Singleton<cData>.Instance.PlayerData.PlayerName;
    }

    #endregion
}
