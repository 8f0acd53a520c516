/*
 * Each button handler forwards to the shared cIso singleton; cancel first calls cHUD's
 * EnableHud(false), then CancelObjectAdding.
 */
using UnityEngine;

public class eIsoDialog : MonoBehaviour 
{
    public void ConfrimBtnClicked()
    {
        Singleton<cIso>.Instance.ConfirmObjectAddingClicked();
    }

    public void RotateBtnClicked()
    {
        Singleton<cIso>.Instance.RotateObject();
    }

    public void CancelBtnClicked()
    {
        Singleton<cHUD>.Instance.EnableHud(false);
        Singleton<cIso>.Instance.CancelObjectAdding();
    }

    public void StorageBtnClicked()
    {
        Singleton<cIso>.Instance.StoreObject();
    }
}
