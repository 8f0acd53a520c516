/*
 * Holds the event names and credentials that cAnalytics uses. The tutorial names follow the
 * tutorial's numbered steps, the by-level names get a level suffix when logged with a value, and
 * the credential strings are read at startup.
 */
using UnityEngine;


public class kAnalytics : MonoBehaviour {

	public const string KEY_TUTORIAL_INTRO_STEP  = "Tut:IntroStory:Screen";
	
	/// <summary>
	/// Each tutorial step name must also be registered in cAnalytics.InitializeEvents to be routed
	/// anywhere.
	/// </summary>
	public const string KEY_TUTORIAL_TAP_FARM = "Tut:1 Tap Farm";

	public const string KEY_TUTORIAL_COLLECT_INCOME = "Tut:2 Collect Income";

	public const string KEY_TUTORIAL_TAP_MARKET = "Tut:3 Tap Market";

	public const string KEY_TUTORIAL_TAP_SOLDIER = "Tut:4 Tap Soldier";

	public const string KEY_TUTORIAL_TAP_WEAPON = "Tut:5 Tap Weapon";

	public const string KEY_TUTORIAL_TAP_JOB = "Tut:6 Tap Job";

	public const string KEY_TUTORIAL_DO_JOB_AGAIN = "Tut:7 Do Job again";

	public const string KEY_TUTORIAL_OPEN_ALTAR = "Tut:8 Open Altar";

	public const string KEY_TUTORIAL_TAP_ASSIGN_SLOT = "Tut:9 Tap Assign Slot";

	public const string KEY_TUTORIAL_TAP_SELECT_HERO = "Tut:10 Tap Select Hero";

	public const string KEY_TUTORIAL_TAP_BACK_TO_BASE = "Tut:11 Back to base";

	public const string KEY_TUTORIAL_TAP_ATK_HUD_BTN = "Tut:12 Tap Attack HUD button";

	public const string KEY_TUTORIAL_TAP_SCOUT_BTN = "Tut:13 Tap scout button";

	public const string KEY_TUTORIAL_TAP_ATK_SCOUT_UI = "Tut:14 Tap attack scout UI";

	public const string KEY_TUTORIAL_TAP_BATTLE_ATK_BTN = "Tut:15 Tap battle attack button";

	public const string KEY_TUTORIAL_TAP_OK_BTN = "Tut:18 Tap OK button";

	public const string KEY_TUTORIAL_TAP_WELLDONE_DLG = "Tut:19 Welldone Dialog";

	public const string KEY_TUTORIAL_TAP_CREATE_ACCOUNT = "Tut:20 Tap Create Account";

	/// <summary>
	/// Logged with a value, these become names like "Job:Level 5" for GA.
	/// </summary>
	public const string KEY_BATTLE_BY_LEVEL = "Battle";

	public const string KEY_JOBS_BY_LEVEL   = "Job";

	public const string KEY_ENHANCEMENT_BY_LEVEL = "Enhancement";

	public const string KEY_EVOLUTION_BY_LEVEL   = "Evolution";

	/// <summary>
	/// Numbered variants of the intro and battle-button steps; these, not the unnumbered keys
	/// above, are the ones registered in cAnalytics.
	/// </summary>
	public const string KEY_TUTORIAL_INTRO_STEP_1  = "Tut:IntroStory:Screen 1";

	public const string KEY_TUTORIAL_INTRO_STEP_2  = "Tut:IntroStory:Screen 2";

	public const string KEY_TUTORIAL_INTRO_STEP_3  = "Tut:IntroStory:Screen 3";

	public const string KEY_TUTORIAL_INTRO_STEP_4  = "Tut:IntroStory:Screen 4";

	public const string KEY_TUTORIAL_INTRO_STEP_5  = "Tut:IntroStory:Screen 5";

	public const string KEY_TUTORIAL_INTRO_STEP_6  = "Tut:IntroStory:Screen 6";

	public const string KEY_TUTORIAL_TAP_BATTLE_ATK_BTN_1  = "Tut:15 Tap battle attack button 1";

	public const string KEY_TUTORIAL_TAP_BATTLE_ATK_BTN_2  = "Tut:15 Tap battle attack button 2";

	public const string KEY_TUTORIAL_TAP_BATTLE_ATK_BTN_3  = "Tut:15 Tap battle attack button 3";

	public const string KEY_CURRENCY = "USD";

	/// <summary>
	/// Passed to GA SetupKeys by cAnalytics.Initialize.
	/// </summary>
	public const string GA_GAME_KEY = "YOUR_GA_GAME_KEY";
	public const string GA_SECRET_KEY = "YOUR_GA_SECRET_KEY";

	/// <summary>
	/// Passed to UnityAnalytics.StartSDK by UnityAnalyticsIntegration.Start.
	/// </summary>
	public const string unityAnalyticsProductID = "YOUR_UNITY_ANALYTICS_PROJECT_ID";
}
