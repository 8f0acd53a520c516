/*
 * Sends a hero purchase request and, on completion, rebuilds the player's hero dictionary from the
 * response. The request path is the fixed prefix, then the player's unique id, then the hero id;
 * for id 12 it is the prefix plus uid plus "/12". In test mode no request is sent. The completion
 * handler hides the loading overlay that cHeroBuyerDialog.BuyHero showed, then shows a success
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class cHeroBuyerDialogServer : Singleton<cHeroBuyerDialogServer> {
    private const string BUY_HERO_URL_STRING = "altar_of_heroes/hero_buyer/";

    protected cHeroBuyerDialogServer() {
    }

    public void BuyHero(int itemID) {
        if (Singleton<cData>.Instance.GameData.IsTestMode == true) {
            return;
        }

        string urlString = BUY_HERO_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemID.ToString();

        Singleton<cServer>.Instance.SendGetRequest(urlString,
                                        this.BuyHeroComplete,
                                        this.BuyHeroFailed,
                                        kServer.REQUEST_TYPE.None);
    }

    public void BuyHeroComplete(Dictionary<string, object> responseDict) {
        Singleton<SNSLoader>.Instance.Hide();

        // The dictionary is cleared before the response code is checked, so a response without
        // code "5005" leaves it empty. With that code it is refilled from the i2008 entry, with
        // each hero stored under its entry key.
        Singleton<cData>.Instance.PlayerData.HeroDictionary.Clear();

        string responseCode = GenericHelper.GetString("i8", responseDict);

        if (responseCode != null && responseCode.Equals("5005")) {
            Dictionary<string, object> heroesDictionary = GenericHelper.GetDictionary("i2008", responseDict);
            if (heroesDictionary != null) {
                foreach (KeyValuePair<string, object> kvp in heroesDictionary) {
                    Dictionary<string, object> heroDictionary = kvp.Value as Dictionary<string, object>;
                    string heroID = GenericHelper.GetString("i57", heroDictionary);
                    mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroID);

                    mHero hero = new mHero(heroDictionary, heroBase, kvp.Key);

                    Singleton<cData>.Instance.PlayerData.HeroDictionary.Add(kvp.Key, hero);
                }
            }
        }

        // The success dialog is shown whatever the response code was.
        Singleton<cCommonDialog>.Instance.ShowText("Success", "Hero Bought!!", cCommonDialog.dialogButtonType.Ok, null);
    }

    public void BuyHeroFailed() {
    }
}
