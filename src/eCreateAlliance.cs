/*
 * Receives UI events from the create/edit alliance menu and forwards each one to the
 * cCreateAlliance singleton, keeping no state of its own. The three status buttons pass the codes
 * the view maps to tick positions: "1" open, "3" closed, "2" by request.
 */
using UnityEngine;

public class eCreateAlliance : MonoBehaviour
{

    public void OpenGuildStatusClicked() {
        Singleton<cCreateAlliance>.Instance.SetAllianceStatus("1");
    }

    public void ClosedGuildStatusClicked() {
        Singleton<cCreateAlliance>.Instance.SetAllianceStatus("3");
    }

    public void ByRequestGuildStatusClicked() {
        Singleton<cCreateAlliance>.Instance.SetAllianceStatus("2");
    }

    /// <summary>
    /// Checking, gem test and sending all happen in cCreateAlliance.CreateAlliance.
    /// </summary>
    public void CreateClicked() {
        Singleton<cCreateAlliance>.Instance.CreateAlliance();
    }

    public void AllianceCreatedOKClicked() {
        Singleton<cCreateAlliance>.Instance.OkClickedAfterAllianceCreation();
    }

    public void CloseClicked() {
        Singleton<cCreateAlliance>.Instance.Close();
    }

    public void NameTyped() {
        Singleton<cCreateAlliance>.Instance.NameTyped();
    }

    public void DescriptionTyped() {
        Singleton<cCreateAlliance>.Instance.DescriptionTyped();
    }

    public void SaveNameClicked() {
        Singleton<cCreateAlliance>.Instance.SaveNameClicked();
    }

    public void AppointAndLeaveClicked() {
        Singleton<cCreateAlliance>.Instance.AppointAndLeaveClicked();
    }

    public void SaveDescClicked() {
        Singleton<cCreateAlliance>.Instance.SaveDescClicked();
    }
}
