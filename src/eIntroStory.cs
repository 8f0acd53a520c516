/*
 * Relays intro story taps and the last fade-out to cTutorialView.
 */
using UnityEngine;

public class eIntroStory : MonoBehaviour {

    public void NextStoryButtonClicked() { Singleton<cTutorialView>.Instance.MoveToNextStoryByUser(); }
    public void LastStoryFadedOutEvent() { Singleton<cTutorialView>.Instance.IntroStoryCompleted(); }
}
