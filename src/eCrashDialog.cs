/*
 * Button handlers for the crash dialog: OK quits the app, and Report opens the feedback composer
 * before quitting.
 */
using UnityEngine;

public class eCrashDialog : MonoBehaviour
{
    public void OkButtonClicked()
    {
        Singleton<cAppState>.Instance.Quit();
    }

    public void ReportButtonClicked()
    {
        Singleton<cSettings>.Instance.OpenFeedbackComposer();
        Singleton<cAppState>.Instance.Quit();
    }
}
