/*
 * Forwards the low-army-capacity dialog's buttons to cLowArmyCapacityDlg; Ok opens the base
 * market.
 */
using UnityEngine;

public class eLowArmyCapacityDlg : MonoBehaviour
{
    public void Ok()
    {
        Singleton<cLowArmyCapacityDlg>.Instance.OpenBaseMarket();
    }

    public void Close()
    {
        Singleton<cLowArmyCapacityDlg>.Instance.Close();    
    }
}
