using UnityEngine;

/// <summary>
/// Actions for the hero book to be called in the prefab events
/// </summary>
public class eHeroBookPanel : MonoBehaviour {
	
	#region Hero Book functions

	
	/// <summary>
	/// Hooked to the close button in the prefab.
	/// </summary>
	public void CloseButtonTapped() {
		Singleton<cHeroBookPanel>.Instance.Close();
	}
	
	#endregion
}
