/*
 * Forwards the tab clicks to cRaidsView. Close closes through cRaids and clears the cached list.
 */
using UnityEngine;

public class eRaidsViewClick : MonoBehaviour
{
	public eRaidsViewClick()
	{
	}

	public void RaidsTabClick()
	{
		Singleton<cRaidsView>.Instance.raidsTabClicked();
	}

	public void warTabClick()
	{
		Singleton<cRaidsView>.Instance.warTabClicked();
	}

	public void Close()
	{
		Singleton<cRaids>.Instance.Close(true);
	}
}
