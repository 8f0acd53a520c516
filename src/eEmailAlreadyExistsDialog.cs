using UnityEngine;

/// <summary>
/// Event handler for onclick events for the EmailAlreadyExistsDialog.
/// </summary>
public class eEmailAlreadyExistsDialog : MonoBehaviour
{
	/// <summary>
	/// Close drops the request; Continue passes it on to ContinueRegisterEmail.
	/// </summary>
	public void CloseButtonTapped()
	{
		Singleton<cEmailAlreadyExistsDialog>.Instance.Close();

	}

	public void ContinueButtonTapped()
	{
		Singleton<cEmailAlreadyExistsDialog>.Instance.ContinueRegisterEmail();
	}
}
