using UnityEngine;

/// <summary>
/// The developer panel of the settings screen (its button, rSettings.devPanelButton, is hidden by
/// cSettingsView). The battle, store and in-app code ask it whether debug mode is on and which
/// player a debug battle attacks. Debug mode is off: this panel has no control that turns it on,
/// so every debug path stays closed and the player name keeps its placeholder.
/// </summary>
public class cDevFunctionalityPanel : Singleton<cDevFunctionalityPanel>
{
	private bool isDebugMode = false;
	// The input's placeholder text; cBattleServer attacks the chosen player only when it was changed.
	private string playerToAttack = "enter name";
	private GameObject devPanel;

	protected cDevFunctionalityPanel()
	{
	}

	public bool debugMode
	{
		get
		{
			return isDebugMode;
		}
	}

	public string playerToAttackName
	{
		get
		{
			return playerToAttack;
		}
	}

	/// <summary>
	/// Shows the panel over the HUD; the back key closes it.
	/// </summary>
	public void Open()
	{
		devPanel = Instantiate(Resources.Load("DevFunctionalityPanel")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(devPanel, Close);
		devPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		devPanel.transform.localPosition = Vector3.zero;
		devPanel.transform.localScale = Vector3.one;
	}

	private void Close()
	{
		Destroy(devPanel);
	}
}
