/*
 * Button handlers for the army market screen that hold no state. Each one forwards a click to the
 * cArmyMarket singleton, except the soldier purchase, which goes to cSoldiers.
 */
using UnityEngine;

public class eArmyMarketClick : MonoBehaviour {

    public void CloseArmyDlg()
    {
        Singleton<cArmyMarket>.Instance.CloseArmyDlg();
    }

    public void Back()
    {
        Singleton<cArmyMarket>.Instance.BackToMain();
    }

    public void SoldiersTabClicked()
    {
        Singleton<cArmyMarket>.Instance.OpenSoldiersMarket();
    }

    public void WeaponsTabClicked()
    {
        Singleton<cArmyMarket>.Instance.OpenWeaponsMarket();
    }

    public void ArmoursTabClicked()
    {
        Singleton<cArmyMarket>.Instance.OpenArmoursMarket();
    }

    public void VehiclesTabClicked()
    {
        Singleton<cArmyMarket>.Instance.OpenVehiclesMarket();
    }

    /// <summary>
    /// This is the only handler here that calls cSoldiers instead of cArmyMarket.
    /// </summary>
    public void PurchaseSoldiers()
    {
        Singleton<cSoldiers>.Instance.PurchaseSoldiers();
    }

    public void OpenInventory()
    {
        Singleton<cArmyMarket>.Instance.RedirectToInventory();
    }

}
