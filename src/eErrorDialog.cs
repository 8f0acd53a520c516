/*
 * Forwards the error dialog's button click to cErrorDialog.
 */
using UnityEngine;

public class eErrorDialog : MonoBehaviour
{
    public void ErrorDialogBtnClick()
    {
        Singleton<cErrorDialog>.Instance.ErrorDialogBtnClick();
    }
}
