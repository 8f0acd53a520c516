/*
 * Closes the level-up dialog after cLevelUp's two-frame delay.
 */
using UnityEngine;

public class eCloseLevelUp : MonoBehaviour
{
	// called from prefab
    public void CloseTapped()
    {
		Singleton<cLevelUp>.Instance.Close();
    }
}
