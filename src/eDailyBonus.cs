/*
 * Exposes close(), which calls Close on the cDailyBonus singleton.
 */
using UnityEngine;

public class eDailyBonus : MonoBehaviour
{
    public void close()
    {
        Singleton<cDailyBonus>.Instance.Close();
    }
}
