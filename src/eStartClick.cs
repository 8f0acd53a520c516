/*
 * Forwards the start button's click to the cStart singleton.
 */
using UnityEngine;

public class eStartClick : MonoBehaviour
{
	public void StartClicked()
	{
		Singleton<cStart>.Instance.StartClicked();
	}
}
