/*
 * Requests the raid opponent list from the server and hands the result to cRaids. The loading
 * overlay is shown before the request and hidden when it succeeds.
 */
using System.Collections.Generic;
using DebugUtility;

public class cRaidsServer : Singleton<cRaidsServer>
{
	private const string URL_STRING = "gr/f";

	protected cRaidsServer()
	{
	}

	public void getRaidList()
	{
		Singleton<SNSLoader>.Instance.Show();
		// Tutorial mode sends "5002" as the last path segment in place of "5003".
		string text = "5003";
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			text = "5002";
		}
		// Builds "gr/f/<UniqueId>/<CatalogVersion>/<segment>".
		string url = string.Concat(new string[]
		{
			"gr/f/",
			Singleton<cData>.Instance.GameData.UniqueId,
			"/",
			Singleton<cData>.Instance.GameData.CatalogVersion.ToString(),
			"/",
			text
		});
		Singleton<cServer>.Instance.SendGetRequest(url, new cServer.CallBackSuccessDelegate(this.getRaidListComplete), new cServer.CallBackErrorDelegate(this.getRaidListFailed), kServer.REQUEST_TYPE.None, false);
	}

	public void getRaidListComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		// The opponent array sits under "i71" in the response.
		List<object> list = GenericHelper.GetList("i71", responseDict);
		Singleton<cRaids>.Instance.LoadFreshRaidList(list);
	}

	public void getRaidListFailed()
	{
		Debug.LogError("purchase failed");
	}
}
