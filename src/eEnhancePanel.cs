/*
 * Forwards the enhance panel's taps on the hero slot, the feeder slot and the enhance button to
 * the matching cEnhancePanel actions.
 */
using UnityEngine;

public class eEnhancePanel : MonoBehaviour {
	public void HeroToBeEnhancedTapped () {
		Singleton<cEnhancePanel>.Instance.SelectHeroToBeEnhanced ();
	}

	public void FeederTapped () {
		Singleton<cEnhancePanel>.Instance.SelectFeedersForEnhancement ();
	}

	public void EnhanceButtonTapped () {
		Singleton<cEnhancePanel>.Instance.BeginEnhancement ();
	}
}
