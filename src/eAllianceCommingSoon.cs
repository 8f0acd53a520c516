/*
 * Button handler on the placeholder panel that closes it through its controller singleton.
 */
using UnityEngine;

public class eAllianceCommingSoon : MonoBehaviour 
{
	public void CloseBtnClicked()
	{
		Singleton<cAllianceCommingSoon>.Instance.Close();
	}
}
