/*
 * Holds the settings dialog's toggle flags for one open/close cycle. The constructor copies sound,
 * notification, music and world-chat values from GameData, and cSettings flips them afterwards.
 * The lock-tap flag always starts false. All properties are plain get/set pairs.
 */
using UnityEngine;

/// <summary>
/// The Model Class for the Settings Dialog
/// </summary>
public class mSettingsState
{
    private bool soundfxOn;
    private bool notificationOn;
    private bool musicOn;
    private bool chatOn;
    private bool isLockButtonTapped;

    /// <summary>
    /// Reads GameData at construction, so each new instance reflects the values stored at the
    /// moment the dialog opens.
    /// </summary>
    public mSettingsState()
    {
        soundfxOn = Singleton<cData>.Instance.GameData.IsSfxEnable;
        notificationOn = Singleton<cData>.Instance.GameData.IsPushNotificationEnable;
        musicOn = Singleton<cData>.Instance.GameData.IsMusicEnable;
        chatOn = Singleton<cData>.Instance.GameData.IsWorldChatEnable;
        isLockButtonTapped = false;
    }

    #region Properties

    public bool SoundfxOn
    {
        set { soundfxOn = value; }
        get { return soundfxOn; }
    }

    public bool NotificationOn
    {
        set { notificationOn = value; }
        get { return notificationOn; }
    }

    public bool MusicOn
    {
        set { musicOn = value; }
        get { return musicOn; }
    }

    public bool ChatOn
    {
        set { chatOn = value; }
        get { return chatOn; }
    }

    public bool IsLockButtonTapped
    {
        set { isLockButtonTapped = value; }
        get { return isLockButtonTapped; }
    }

    #endregion
}
