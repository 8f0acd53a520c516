/*
 * Sends a summon request for a crate and turns a successful response into heroes. SummonHero shows
 * the loading overlay and requests the summon path with the player's unique id and the crate id.
 * On completion the overlay is hidden. Only when the response code is "5005" does the handler add
 * the confirmed heroes and an optional bonus hero to the player's hero dictionary, replace user
 * data, open the result screen and update the summon goal. Any other code does nothing beyond
 * hiding the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class cSummonPanelServer : Singleton<cSummonPanelServer>
{	

	private const string SUMMON_URL_STRING = "altar_of_heroes/summon/";
	
	protected cSummonPanelServer()
	{
	}
	
	///////////////// MEMBER FUNCTIONS
	///// Server Functions
	public void SummonHero(int crateID)
	{
		Singleton<SNSLoader>.Instance.Show();
		
		string urlString = SUMMON_URL_STRING+Singleton<cData>.Instance.GameData.UniqueId+"/"+crateID.ToString();	
				
		Singleton<cServer>.Instance.SendGetRequest(	urlString,
			this.SummonHeroComplete,
			this.SummonHeroFailed,
			kServer.REQUEST_TYPE.None);
	}
	
	public void SummonHeroComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		
		List<mHero> confirmedHeroes = new List<mHero>();
		mHero bonusHero = null;			
		string summonedCrateID = null;
			
		string responseCode = GenericHelper.GetString("i8", responseDict);
		
		if(responseCode != null && responseCode.Equals("5005"))
		{
			Dictionary<string, object> confirmedHeroesDictionary = GenericHelper.GetDictionary("i759", responseDict);
			
			// A success response must carry the i759 entry, since it is iterated directly, unlike
			// the bonus entry below, which is checked for null.
			foreach(KeyValuePair<string, object> kvp in confirmedHeroesDictionary)
			{
				Dictionary<string, object> heroDictionary = kvp.Value as Dictionary<string, object>;
				int heroID = GenericHelper.GetInt("i57", heroDictionary);
				// The id is read as an integer and turned back into a string because hero base
				// items are keyed by string.
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroID.ToString());
				
				mHero hero = new mHero(heroDictionary, heroBase, kvp.Key);

				Singleton<cData>.Instance.PlayerData.HeroDictionary.Add(kvp.Key, hero);
				
				confirmedHeroes.Add(hero);
			}
			
			 Dictionary<string, object> bonusHeroesDictionary = GenericHelper.GetDictionary("i760", responseDict);
			
			if(bonusHeroesDictionary != null)
			{
				// Only the first key in enumeration order is used, and an empty bonus dictionary
				// makes this index throw.
				string heroUID = (new List<string>(bonusHeroesDictionary.Keys))[0];
				
				Dictionary<string, object> heroDetailsDictionary = GenericHelper.GetDictionary(heroUID, bonusHeroesDictionary);
				
				int heroID = GenericHelper.GetInt("i57", heroDetailsDictionary);
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroID.ToString());
				
				bonusHero = new mHero(heroDetailsDictionary, heroBase, heroUID);
				
			    Singleton<cData>.Instance.PlayerData.HeroDictionary.Add(heroUID,bonusHero);
			}
			
			summonedCrateID = GenericHelper.GetString("i722", responseDict);
			
			// Replace user data
			Dictionary<string, object> userData = GenericHelper.GetDictionary("i4", responseDict);
            if (userData != null)
            {
                Singleton<cData>.Instance.UpdateUserData(userData);
            }
			
			// Opened only after all heroes are stored and user data is replaced.
			Singleton<cSummonResult>.Instance.OpenSummonResultScreen(confirmedHeroes, bonusHero, summonedCrateID);
			
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_SUMMON();
		}
	}
		
	public void SummonHeroFailed()
	{
	}
}
