/*
 * Holds inspector-assigned references for the settings dialog. These are the four toggle objects,
 * the labels filled by cSettingsView, and a dev panel button that is hidden on open.
 */
using UnityEngine;

/// <summary>
/// Reference holder for the Settings Dialog
/// </summary>
public class rSettings : MonoBehaviour
{
    /// <summary>
    /// The UIButton on each of these objects has its sprite swapped to show the on or off state.
    /// </summary>
    public GameObject soundFXToggleBtn;
    public GameObject notificationsToggleBtn;
    public GameObject musicToggleBtn;
    public GameObject chatToggleBtn;

    public UILabel titleLabel;
    public UILabel usernameLabel;
    public UILabel emailLabel;
    public UILabel renameBtnLabel;
    public UILabel renameCostLabel;
    public UILabel recoverAccountLabel;
    public UILabel setRecoverEmailBtnLabel;
    public UILabel feedbackBtnLabel;
    public UILabel helpBtnLabel;
    public UILabel ignoredUsersLabel;
    public UILabel soundFXLabel;
    public UILabel notificationLabel;
    public UILabel musicLabel;
    public UILabel chatLabel;

    public UILabel buildVersionLabel;
    public UILabel serverEnvironmentLabel;
    public UILabel languageButtonLabel;

    public UIButton devPanelButton;
}
