/*
 * Forwards the result panel's close tap to cEnhancementResultPanel.Close.
 */
using UnityEngine;

public class eEnhancementResultPanel : MonoBehaviour {

	public void CloseButtonTapped () {
		Singleton<cEnhancementResultPanel>.Instance.Close ();
	}
}
