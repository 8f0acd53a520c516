/*
 * Routes named gameplay and purchase events to analytics back ends. Initialize must run first: it
 * fills eventsDict with each known event name and its providers, sets up the GA keys and spawns
 * the UnityAnalyticsIntegration prefab. Each LogEvent call returns at once while analyticsDisabled
 * is set. Otherwise it looks the name up in eventsDict and sends the event only to the providers
 * whose flags are on, and every registered event has only the GA flag set. LogPurchaseEvent skips
 * the table and sends each purchase to both GA and UnityAnalytics.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class cAnalytics: Singleton<cAnalytics>{
	
	/// <summary>
	/// Per-event routing flags; the parameterless constructor leaves all three false, so such an
	/// entry sends nowhere.
	/// </summary>
	public class EventProviders{
		public bool GA,UA,flurry;

		public EventProviders(){}
		
		public EventProviders(bool GA, bool UA, bool flurry){
			this.GA = GA;
			this.UA = UA;
			this.flurry = flurry;
		}
	}

	/// <summary>
	/// When true, every logging method returns before touching any provider.
	/// </summary>
	public bool analyticsDisabled ;

	/// <summary>
	/// Maps an event name to its providers and is filled by InitializeEvents with Add, which throws
	/// on a repeated name, so Initialize must run only once.
	/// </summary>
	public Dictionary<string, EventProviders> eventsDict = new Dictionary<string, EventProviders>();


	/// <summary>
	/// Must run before any LogEvent, since the lookups depend on the table it fills.
	/// </summary>
	public void Initialize(){

		InitializeEvents();

		GA.API.Submit.SetupKeys(kAnalytics.GA_GAME_KEY, kAnalytics.GA_SECRET_KEY);

		// Spawns the UnityAnalyticsIntegration prefab from Resources; no reference to the clone is
		// kept.
		UnityEngine.Object.Instantiate(Resources.Load("UnityAnalyticsIntegration", typeof(GameObject)), Vector3.one, Quaternion.identity);

	}

	
	/// <summary>
	/// Logs the event with eventName and no value.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	public void LogEvent(string eventName){
		
		if(analyticsDisabled)
			return;
		
		// The provider entry for the name decides which of the branches below fire.
		EventProviders provider =  GenericHelper.GetValue(eventsDict, eventName);
		
		if(provider.GA)
		{
			// GA gets the bare event name as a design event.
			GA.API.Design.NewEvent(eventName);
		}
		
		if(provider.UA)
		{
			// UnityAnalytics gets the name as a custom event with no parameters.
			UnityAnalytics.CustomEvent(eventName, null);
		}
		
		if(provider.flurry)
		{
			// dummy
		}
		
	}

	
	/// <summary>
	/// Logs the event with eventName and a value on which the incidence of events can be segregated.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	/// <param name="value">Value.</param>
	public void LogEvent (string eventName, float value) {
		
		if(analyticsDisabled)
			return;
		
		EventProviders provider =  GenericHelper.GetValue(eventsDict, eventName);
		
		if(provider.GA)
		{
			// The value becomes a level suffix, so KEY_BATTLE_BY_LEVEL with value 3 is sent as
			// "Battle:Level 3" and each level is counted separately.
			string keyName =  eventName + ":Level " + GenericHelper.IntValue(value);
			GA.API.Design.NewEvent(keyName);
		}
		
		if(provider.UA)
		{
			// dummy
		}
		
		if(provider.flurry)
		{
			// dummy
		}
		
	}

	public void LogPurchaseEvent( string productId , string currency, float amount, string recipt = "", string signature = "")
	{		
		// NOTE: 1 unit of currency corresponds to 100 figure. Hence in we multiplt the passed amount by 100.

		if(analyticsDisabled)
			return;
		
		// Example: an amount of 2 becomes 200, sent as an integer to the GA business event and as
		// a decimal parsed from its string to UnityAnalytics.Transaction, both in USD.
		float tmpAmount = amount *100;

		Debug.Log("log pruchase event :: "+productId + "   currency    "+ currency + "   amount "  + tmpAmount);

		GA.API.Business.NewEvent(productId,"USD",GenericHelper.IntValue(tmpAmount));

		UnityAnalytics.Transaction( productId,  Decimal.Parse(tmpAmount.ToString()),  "USD", recipt, signature );
	}

	/// <summary>
	/// Registers every event name the logging methods can route, each with only the GA flag on.
	/// </summary>
	private void InitializeEvents()
	{
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_INTRO_STEP_1 , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_INTRO_STEP_2 , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_INTRO_STEP_3 , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_INTRO_STEP_4 , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_INTRO_STEP_5 , new EventProviders(true,false,false));
        eventsDict.Add(kAnalytics.KEY_TUTORIAL_INTRO_STEP_6, new EventProviders(true, false, false));

		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_BATTLE_ATK_BTN_1 , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_BATTLE_ATK_BTN_2 , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_BATTLE_ATK_BTN_3 , new EventProviders(true,false,false));
		
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_FARM , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_COLLECT_INCOME , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_MARKET , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_SOLDIER , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_WEAPON , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_JOB , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_DO_JOB_AGAIN , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_OPEN_ALTAR , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_ASSIGN_SLOT , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_SELECT_HERO , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_BACK_TO_BASE , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_ATK_HUD_BTN , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_SCOUT_BTN , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_ATK_SCOUT_UI , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_OK_BTN , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_WELLDONE_DLG , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_TUTORIAL_TAP_CREATE_ACCOUNT , new EventProviders(true,false,false));

        eventsDict.Add(kAnalytics.KEY_BATTLE_BY_LEVEL, new EventProviders(true, false, false));
		eventsDict.Add ( kAnalytics.KEY_JOBS_BY_LEVEL , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_ENHANCEMENT_BY_LEVEL , new EventProviders(true,false,false));
		eventsDict.Add ( kAnalytics.KEY_EVOLUTION_BY_LEVEL , new EventProviders(true,false,false));

	}

}
