/*
 * Forwards the need-soldiers dialog's buttons; Close calls Cancel on cNeedSoldiersDlg.
 */
using UnityEngine;

public class eNeedSoldiersDlg : MonoBehaviour
{
    public void Ok()
    {
        Singleton<cNeedSoldiersDlg>.Instance.Ok();
    }

    public void Close()
    {
        Singleton<cNeedSoldiersDlg>.Instance.Cancel();
    }
}
