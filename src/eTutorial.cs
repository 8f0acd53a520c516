using UnityEngine;

/// <summary>
/// Passes tutorial UI button events to cTutorial.
/// </summary>
public class eTutorial : MonoBehaviour {

    /// <summary>
    /// Before a battle is submitted a tap moves the message on; after it, the tap opens the rename
    /// dialog.
    /// </summary>
    public void AssistantClicked() {
        //If battle is submitted then start register player sequence else continue with the Text
        if(!Singleton<cTutorial>.Instance.IsBattleSubmitted()) {
            // Restarts the message coroutine at the next message.
            Singleton<cTutorialView>.Instance.StopAndStartMessageCoroutine();
        }
        else {
            // Safe to repeat, since RegisterPlayer opens the dialog only once.
            Singleton<cTutorial>.Instance.RegisterPlayer();
        }
    }

    /// <summary>
    /// Same registration path as the assistant tap after a battle.
    /// </summary>
    public void ContinueButtonClicked() {
        // Repeated taps are ignored by the popup flag.
        Singleton<cTutorial>.Instance.RegisterPlayer();
    }
    
    /// <summary>
    /// Opens account recovery from the tutorial strip.
    /// </summary>
    public void RecoverAccountButtonClicked() {
        // Stops the voice line and opens the recover dialog.
        Singleton<cTutorial>.Instance.RecoverAccount();
    }

}
