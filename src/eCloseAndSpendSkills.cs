/*
 * Closes the level-up dialog at once, then opens player stats.
 */
using UnityEngine;

public class eCloseAndSpendSkills : MonoBehaviour
{
	// caled from prefab
    public void SpendTapped()
    {
        Singleton<cLevelUp>.Instance.CloseLevelUpDialog();
        Singleton<cPlayerStats>.Instance.Open();
    }
}
