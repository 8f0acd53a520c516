using UnityEngine;
using System.Collections;

public class cVehicles : Singleton<cVehicles>
{
	private string selectedTabName = "selectedTab";
	private string normalTabName = "normalTab";
	
	protected cVehicles ()
	{
	}
	
	#region Open/Close

	/// <summary>
	/// Opens the vehicle market
	/// </summary>
	public void Open()
	{
		// Opening is deferred one frame through a coroutine, after which the view is built and the
		// loader hidden.
		StartCoroutine(OpenCoroutine());
	}
	
	IEnumerator OpenCoroutine()
	{
		yield return null;
		Singleton<cVehiclesView>.Instance.Open();
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	/// <summary>
	/// Close the vehicle market
	/// </summary>
	public void Close()
	{
		Singleton<cVehiclesView>.Instance.Close();
	}
	
	#endregion
}
