/*
 * Controls the settings dialog. OpenSettingsView marks the UI as open, takes a fresh
 * mSettingsState snapshot of the four toggles from GameData, opens cSettingsView and paints the
 * toggle sprites. Each toggle handler flips its flag in the state, refreshes its button, and
 * writes the value into GameData and cPlayerPrefs. CloseSettingsView copies GameData into the
 * prefs and saves them. Because settingsState exists only between open and close, the toggle and
 * lock-tap methods work only while the view is open. The remaining buttons open other dialogs.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The Controller Class for the Settings Dialog
/// </summary>
public class cSettings : Singleton<cSettings>
{
    /// <summary>
    /// Null outside an open/close cycle; rebuilt from GameData on every open.
    /// </summary>
    private mSettingsState settingsState;

    protected cSettings() { }

    public void OpenSettingsView(bool toggleMoreMenu = true)
    {
        Singleton<cIso>.Instance.isUIOpen = true;
        settingsState = new mSettingsState();

        // The view must be open before UpdateButtonStates, because the refresh calls use the
        // references the view caches in Open.
        Singleton<cSettingsView>.Instance.Open(toggleMoreMenu);

        UpdateButtonStates();
    }

    public void UpdateButtonStates()
    {
        Singleton<cSettingsView>.Instance.RefreshSoundFXButtonState(settingsState.SoundfxOn);
        Singleton<cSettingsView>.Instance.RefreshNotificationButtonState(settingsState.NotificationOn);
        Singleton<cSettingsView>.Instance.RefreshMusicButtonState(settingsState.MusicOn);
        Singleton<cSettingsView>.Instance.RefreshChatButtonState(settingsState.ChatOn);
    }

    public void CloseSettingsView()
    {
        Singleton<cIso>.Instance.isUIOpen = false;
        // Saving reads GameData rather than settingsState, so clearing the state after it loses
        // nothing.
        SaveSettingsPrefs();
        settingsState = null;
		Singleton<cSettingsView>.Instance.Close();
    }

    public void SaveSettingsPrefs()
    {
        // Copies every setting from GameData, including the chat passcode fields, so values
        // changed by other dialogs are also persisted by the single SavePrefs call.
        Singleton<cPlayerPrefs>.Instance.IsSfxEnable = Singleton<cData>.Instance.GameData.IsSfxEnable;
        Singleton<cPlayerPrefs>.Instance.IsPushNotificationEnable = Singleton<cData>.Instance.GameData.IsPushNotificationEnable;
        Singleton<cPlayerPrefs>.Instance.IsMusicEnable = Singleton<cData>.Instance.GameData.IsMusicEnable;
        Singleton<cPlayerPrefs>.Instance.IsWorldChatEnable = Singleton<cData>.Instance.GameData.IsWorldChatEnable;

        Singleton<cPlayerPrefs>.Instance.IsChatPasscodeSet = Singleton<cData>.Instance.GameData.IsChatPasscodeSet;
        Singleton<cPlayerPrefs>.Instance.IsFirstTimeEnablingWorldChat = Singleton<cData>.Instance.GameData.IsFirstTimeEnablingWorldChat;
        Singleton<cPlayerPrefs>.Instance.ChatPasscode = Singleton<cData>.Instance.GameData.ChatPasscode;

        Singleton<cPlayerPrefs>.Instance.SavePrefs();
    }

    public void OpenRecoverAccountDialog()
    {
        Singleton<cRecoverAccountDialog>.Instance.Open();
    }

    public void OpenSetRecoveryEmailDialog()
    {
        Singleton<cSetRecoveryEmailDialog>.Instance.Open();
    }

    public void OpenRenameUserDialog()
    {
        Singleton<cRenameDialog>.Instance.Open();
    }

    public void OpenFeedbackComposer()
    {
        // The template body is already URL-encoded (%0A line breaks, %20 spaces), and each _Name_
        // placeholder below is replaced once by plain string substitution.
        string mailtoTemplate = "mailto:support%40studio.example?subject=_SUBJECT_HERE_&body=%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A%0A*****_DoNotChangeTextBelow_*****%0A%0AStore%20%3A%20_Store_%20%20%0AOS%20%3A%20_OS_%20%20%0ADevice%20%3A%20_DeviceModel_%0AVersion%20%3A_Version_%20%20%0APlayer%20Name%20%3A%20_PlayerName_%20%20%0AUID%20%3A%20_VIPLevel_._UID_%0AUser%20Level%20%3A%20_UserLevel_%0ALanguage%20%3A%20_Language_%0A";
        var store = "GooglePlay";

        // Stays -1 unless PlayerData exists and TotalSpending is above 0; for example, zero
        // spending makes the UID line read "-1.<device id>".
        var vip_tier = -1;
        if (Singleton<cData>.Instance.PlayerData != null && Singleton<cData>.Instance.PlayerData.TotalSpending > 0)
        {
            vip_tier = Singleton<cData>.Instance.PlayerData.VipTier;
        }

        string mailto = mailtoTemplate;
        // Localized text is URL-encoded before it goes into the URL, because it may contain spaces
        // or other reserved characters.
        mailto = mailto.Replace("_SUBJECT_HERE_", Singleton<cServerHelper>.Instance.URLEncode(Singleton<cLocale>.Instance.GetString("KEY_EMAIL_SUBJECT")));
        mailto = mailto.Replace("_DoNotChangeTextBelow_", Singleton<cServerHelper>.Instance.URLEncode(Singleton<cLocale>.Instance.GetString("KEY_DONT_REMOVE_TEXT_BELOW")));

        mailto = mailto.Replace("_Store_", store);
        mailto = mailto.Replace("_OS_", Singleton<cServerHelper>.Instance.URLEncode(SystemInfo.operatingSystem));
        mailto = mailto.Replace("_DeviceModel_", SystemInfo.deviceModel);
        mailto = mailto.Replace("_Version_", "1.0");
        // When PlayerData is null, the name and level lines read "NA".
        mailto = mailto.Replace("_PlayerName_", Singleton<cData>.Instance.PlayerData != null ? WWW.EscapeURL(Singleton<cData>.Instance.PlayerData.PlayerName) : "NA");

        mailto = mailto.Replace("_VIPLevel_", vip_tier.ToString());
        mailto = mailto.Replace("_UID_", SystemInfo.deviceUniqueIdentifier);
        mailto = mailto.Replace("_UserLevel_", Singleton<cData>.Instance.PlayerData != null ? Singleton<cData>.Instance.PlayerData.Level.ToString() : "NA");

        mailto = mailto.Replace("_Language_", Singleton<cLocale>.Instance.userLanguage);
        // Application.OpenURL hands the mailto URL to the platform's mail handler.
        Application.OpenURL(mailto);
    }

    public void OpenHelpPage()
    {
        Singleton<cHelpScreen>.Instance.Open();
    }

    public void ShowIgnoredUserList()
    {
        Singleton<cIgnoredUserList>.Instance.Open();
    }

    public void OpenLanguageSelectionPanel()
    {
        Singleton<cLanguageSelect>.Instance.Open();
    }

    #region MainMenu Button Actions

    public void ChangeParentalLockSettings()
    {
        // Set before either lock dialog opens, and readable through IsLockButtonTapped while the
        // view is open.
        settingsState.IsLockButtonTapped = true;

        if (!Singleton<cData>.Instance.GameData.IsChatPasscodeSet)
        {
            Singleton<cSetParentalLockDialog>.Instance.Open();
        }
        else
        {
            Singleton<cChangeParentalLockCodeDialog>.Instance.Open();
        }
    }

    public void ChangeSoundFXSettings()
    {
        settingsState.SoundfxOn = !settingsState.SoundfxOn;
        // GameData is updated before the prefs copy below, which reads from it; the prefs are
        // written to disk only later, in SavePrefs.
        Singleton<cData>.Instance.GameData.IsSfxEnable = settingsState.SoundfxOn;
        Singleton<cSettingsView>.Instance.RefreshSoundFXButtonState(settingsState.SoundfxOn);
        Singleton<cPlayerPrefs>.Instance.IsSfxEnable = Singleton<cData>.Instance.GameData.IsSfxEnable;

        // The mixer is muted exactly when sound effects are off.
        MasterAudio.MixerMuted = !Singleton<cData>.Instance.GameData.IsSfxEnable;
    }

    public void ChangeNotificationSettings()
    {
        settingsState.NotificationOn = !settingsState.NotificationOn;
        Singleton<cSettingsView>.Instance.RefreshNotificationButtonState(settingsState.NotificationOn);
        Singleton<cData>.Instance.GameData.IsPushNotificationEnable = settingsState.NotificationOn;
        Singleton<cPlayerPrefs>.Instance.IsPushNotificationEnable = Singleton<cData>.Instance.GameData.IsPushNotificationEnable;
    }

    public void ChangeMusicSettings()
    {
        settingsState.MusicOn = !settingsState.MusicOn;
        Singleton<cSettingsView>.Instance.RefreshMusicButtonState(settingsState.MusicOn);
        Singleton<cData>.Instance.GameData.IsMusicEnable = settingsState.MusicOn;
        Singleton<cPlayerPrefs>.Instance.IsMusicEnable = Singleton<cData>.Instance.GameData.IsMusicEnable;

        // Fades the background music to volume 1 or 0, with 1 passed as the fade argument.
        Singleton<cAudio>.Instance.FadeBgmToVolume(Singleton<cData>.Instance.GameData.IsMusicEnable ? 1 : 0, 1);
    }

    public void CheckLockToChatSettings()
    {
        // Turning chat on with no passcode set, on the first enable, opens the set-lock dialog.
        // Once a passcode exists, any toggle in either direction asks for it. Otherwise chat
        // toggles directly; for example, chat on with no passcode simply switches off.
        if (!settingsState.ChatOn && !Singleton<cData>.Instance.GameData.IsChatPasscodeSet && Singleton<cData>.Instance.GameData.IsFirstTimeEnablingWorldChat)
        {
            Singleton<cSetParentalLockDialog>.Instance.Open();
        }
        else if (Singleton<cData>.Instance.GameData.IsChatPasscodeSet)
        {
            Singleton<cEnterParentalLockCodeDialog>.Instance.Open();
        }
        else
        {
            ChangeChatSettings();
        }
    }

    public void ChangeChatSettings()
    {
        // Follows the same flip, refresh, GameData and prefs steps as the other toggles, with no
        // audio side effect.
        settingsState.ChatOn = !settingsState.ChatOn;
        Singleton<cSettingsView>.Instance.RefreshChatButtonState(settingsState.ChatOn);
        Singleton<cData>.Instance.GameData.IsWorldChatEnable = settingsState.ChatOn;
        Singleton<cPlayerPrefs>.Instance.IsWorldChatEnable = Singleton<cData>.Instance.GameData.IsWorldChatEnable;
    }

    public bool IsLockButtonTapped()
    {
        // Dereferences settingsState, so it is valid only while the view is open.
        return settingsState.IsLockButtonTapped;
    }

    public void UpdateIsLockButtonTappedValue(bool value)
    {
        settingsState.IsLockButtonTapped = value;
    }

    public void UpdatePlayerName()
    {
        // Re-reads PlayerName into the open view's label.
        Singleton<cSettingsView>.Instance.UpdatePlayerName();
    }

    #endregion
}
