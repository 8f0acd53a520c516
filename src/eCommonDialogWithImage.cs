/*
 * The main button closes the image dialog and then runs its callback; the close button only closes
 * it.
 */
using UnityEngine;

public class eCommonDialogWithImage : MonoBehaviour
{
	public void CommonDialogButtonTapped()
	{
		Singleton<cCommonDialogWithImage>.Instance.DialogButtonFunctionality();
	}
	public void CloseButtonTapped()
	{
		Singleton<cCommonDialogWithImage>.Instance.Close();
	}
}
