using UnityEngine;

/*
 * Handling the logic for the starting click
 * */

public class cStart : Singleton<cStart>
{	
	protected cStart()
	{
	}

	public void Initialize ()
	{
	}

	public void OnClose ()
	{
	}
	
	/// <summary>
	/// The only action on the title screen is switching the UI to loading.
	/// </summary>
	public void StartClicked()
	{
		Singleton<cUIManger>.Instance.SetUI(cUIManger.UI.Loading);
	}
}
