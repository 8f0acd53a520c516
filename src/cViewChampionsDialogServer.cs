/*
 * Fetches another player's champions by POSTing their name and the local player's unique id, then
 * builds heroes for the champions dialog. In test mode no request is sent. On completion the
 * loading overlay is hidden. With response code "5005", each entry of i2007 whose hero id matches
 * a hero base item becomes an mHero under the same key, and the dialog opens even if none matched.
 */
using UnityEngine;
using System.Collections.Generic;

public class cViewChampionsDialogServer : Singleton<cViewChampionsDialogServer>
{	

	private const string GET_CHAMPIONS_URL_STRING = "opponent/opponent_champions/";
	
	protected cViewChampionsDialogServer()
	{
	}
	
	///////////////// MEMBER FUNCTIONS
	///// Server Functions
	public void GetOpponentChampions(string targerUser)
	{
		if(Singleton<cData>.Instance.GameData.IsTestMode == true)
		{
			return;
		}
		
		string urlString = GET_CHAMPIONS_URL_STRING;	

		Dictionary<string,string> formFields = new Dictionary<string, string>();
		
		formFields.Add("player_name", targerUser);
		formFields.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
		
		Singleton<cServer>.Instance.SendPostRequest(urlString, formFields,
			this.GetOpponentChampionsComplete,
			this.GetOpponentChampionsFailed,
			kServer.REQUEST_TYPE.None);
	}
	
	public void GetOpponentChampionsComplete(Dictionary<string, object> responseDict)
	{
	    Singleton<SNSLoader>.Instance.Hide();
	    
		string responseCode = GenericHelper.GetString("i8", responseDict);
		
		if(responseCode != null && responseCode.Equals("5005"))
		{
			Dictionary<string, object> championsDictionary = GenericHelper.GetValue<string, object>(responseDict, "i2007") as Dictionary<string, object>;
			
			Dictionary<string, mHero> championHeroesDictionary = new Dictionary<string, mHero>();
			
			if(championsDictionary != null)
			{				
				foreach(KeyValuePair<string, object> kvp in championsDictionary)
				{					
					Dictionary<string, object> heroDictionary = kvp.Value as Dictionary<string, object>;
					
					// The id is read as an object and converted with ToString, so a numeric id and
					// a string id both give the string key that hero base items use.
					string hero_id = GenericHelper.GetValue<string, object>(heroDictionary,"i57").ToString();
					
					mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems,hero_id);
					
					// Entries with an unknown hero id are skipped, which leaves that slot to show
					// its default image.
					if(heroBase != null)
					{
						mHero hero = new mHero(heroDictionary, heroBase, null);
						
						championHeroesDictionary.Add(kvp.Key, hero);
					}
				}
			}
			
			Singleton<cViewChampionsDialog>.Instance.OpenChampionsDialog(championHeroesDictionary);
			
		}
	}
	
	public void GetOpponentChampionsFailed()
	{
	}
}
