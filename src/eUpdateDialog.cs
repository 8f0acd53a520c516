using UnityEngine;

/// <summary>
/// Button hooks of the update dialog prefab, forwarded to cUpdateView.
/// </summary>
public class eUpdateDialog : MonoBehaviour
{
	public void OpenStore()
	{
		Singleton<cUpdateView>.Instance.OpenStore();
	}

	public void Cancel()
	{
		Singleton<cUpdateView>.Instance.Cancel();
	}
}
