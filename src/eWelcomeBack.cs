/*
 * Forwards both actions to the matching methods of the cWelcomeBack singleton.
 */
using UnityEngine;

public class eWelcomeBack : MonoBehaviour
{
	public void CreateNewUser ()
	{
		Singleton<cWelcomeBack>.Instance.CreateNewUser ();
	}

	public void RecoverAccount ()
	{
		Singleton<cWelcomeBack>.Instance.RecoverAccount ();
	}
}
