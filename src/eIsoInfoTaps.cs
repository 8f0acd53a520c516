/*
 * Close-button handler that asks cIsoUI to close the info view.
 */
using UnityEngine;

public class eIsoInfoTaps : MonoBehaviour
{
	public void CloseTap()
	{
		Singleton<cIsoUI>.Instance.CloseInfoView();
	}
}
