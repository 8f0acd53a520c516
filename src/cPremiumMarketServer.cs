/*
 * Buys a premium market item with a server call: the loader is shown, then a GET request is sent
 * whose path joins the URL prefix, the player's unique ID and the item ID. On success the loader
 * is hidden, any returned player data is merged into cData, the success dialog opens and the coin
 * sound plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class cPremiumMarketServer : Singleton<cPremiumMarketServer>
{

#region URLS
    private const string URL_STRING = "lc/f";
#endregion

	public void DoLaundering(string itemID)
	{
            Singleton<SNSLoader>.Instance.Show();

		string url = URL_STRING + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemID;

		Singleton<cServer>.Instance.SendGetRequest(url, LaunderingComplete,
												   LaunderingFailed,kServer.REQUEST_TYPE.None,false);
	}


        public void LaunderingComplete(Dictionary<string, object> responseDict)
        {
            Singleton<SNSLoader>.Instance.Hide();

            // The player dictionary may be missing from the response, so the local user data is
            // only updated when it is present; the success dialog and sound follow either way.
            Dictionary<string, object> playerDict = GenericHelper.GetDictionary("i4", responseDict);
            if (playerDict != null)
            {
                Singleton<cData>.Instance.UpdateUserData(playerDict, false);
            }
          

            Singleton<cPremiumMarketView>.Instance.PurchaseSuccessDialog();
            Singleton<cAudio>.Instance.PlaySfxCoins();
		}


	public void LaunderingFailed()
	{		
	}
}
