using UnityEngine;

/// <summary>
/// Reference holder for the EmailAlreadyExistsDialog.
/// </summary>
public class rEmailAlreadyExistsDialog : MonoBehaviour
{
	/// <summary>
	/// Fields are assigned in the prefab of the already-exists email dialog.
	/// </summary>
	public UILabel title;
	public UILabel message;
	public UILabel buttonText;

	public rEmailAlreadyExistsDialog() { }
}
