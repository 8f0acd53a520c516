/*
 * Forwards Yes and No taps to cYesNoDialog, which runs the matching callback and then closes the
 * dialog.
 */
using UnityEngine;

public class eYesNoDialog : MonoBehaviour
{
	public void YesButtonTapped()
	{
		Singleton<cYesNoDialog>.Instance.YesButtonFunctionality();
	}
	
	public void NoButtonTapped()
	{
		Singleton<cYesNoDialog>.Instance.NoButtonFunctionality();
	}
}
