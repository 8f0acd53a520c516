/*
 * Receives the settings dialog's button taps and forwards each one to cSettings. The exception is
 * the dev panel button, which goes straight to cDevFunctionalityPanel; cSettingsView deactivates
 * that button on every open.
 */
using UnityEngine;

/// <summary>
/// Event class for Settings buttons
/// </summary>
public class eSettings : MonoBehaviour
{
    public void CloseTapped()
    {
        // Uses the same close path that the view stack calls, so prefs are saved either way.
        Singleton<cSettings>.Instance.CloseSettingsView();
    }

    public void RecoverAccountTapped()
    {
        Singleton<cSettings>.Instance.OpenRecoverAccountDialog();
    }

    public void SetRecoveryEmailTapped()
    {
        Singleton<cSettings>.Instance.OpenSetRecoveryEmailDialog();
    }

    public void RenameUserTapped()
    {
        Singleton<cSettings>.Instance.OpenRenameUserDialog();
    }

    public void SoundFXToggleTapped()
    {
        Singleton<cSettings>.Instance.ChangeSoundFXSettings();
    }

    public void NotificationsToggleTapped()
    {
        Singleton<cSettings>.Instance.ChangeNotificationSettings();
    }

    public void MusicToggleTapped()
    {
        Singleton<cSettings>.Instance.ChangeMusicSettings();
    }

    public void ChatToggleTapped()
    {
        // Chat goes through CheckLockToChatSettings rather than ChangeChatSettings, so the
        // passcode rules apply to it.
        Singleton<cSettings>.Instance.CheckLockToChatSettings();
    }

    public void ParentalLockTapped()
    {
        Singleton<cSettings>.Instance.ChangeParentalLockSettings();
    }

    public void FeedbackTapped()
    {
        Singleton<cSettings>.Instance.OpenFeedbackComposer();
    }

    public void HelpTapped()
    {
        Singleton<cSettings>.Instance.OpenHelpPage();
    }

    public void DevPanelButtonTapped()
    {
        Singleton<cDevFunctionalityPanel>.Instance.Open();
    }

    public void ShowIgnoredUserList()
    {
        Singleton<cSettings>.Instance.ShowIgnoredUserList();
    }

    public void LanguageButtonClicked()
    {
        Singleton<cSettings>.Instance.OpenLanguageSelectionPanel();
    }
}
