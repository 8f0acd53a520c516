/*
 * Shows the daily bonus dialog two seconds after Open, unless the tutorial is running or there is
 * no bonus data. Open marks the UI as open at once. ShowDialog reads the current day key, looks up
 * that day's bonus type and amount, opens the view and raises the menu blocker. Close reverses all
 * three.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class cDailyBonus : Singleton<cDailyBonus>
{
    protected cDailyBonus ()
	{
	}
	
	public void Open() 
	{
		if ( Singleton<cTutorial>.Instance.IsTutorialMode() || Singleton<cData>.Instance.GameData.DailyBonusDict == null )
		{
			return;
		}

		Singleton<cIso>.Instance.isUIOpen = true;
		StartCoroutine( WaitAndShowDialog() );
	}

	public IEnumerator WaitAndShowDialog()
	{
		// isUIOpen is already true during this wait.
		yield return new WaitForSeconds( 2 );
		ShowDialog();
	}

	public void ShowDialog()
	{
		int bonusDay = GetBonusDay();
		string dayKey = GenericHelper.GetString( "i805", Singleton<cData>.Instance.GameData.DailyBonusDict );
		// The same day key that GetBonusDay maps to a number selects the entry holding this day's
		// type and amount.
		Dictionary<string,object> bonusDictionary = GenericHelper.GetDictionary( dayKey, Singleton<cData>.Instance.GameData.DailyBonusDict );
		string bonusType = GenericHelper.GetString( "i355", bonusDictionary );
		string amount = GenericHelper.GetString( "i806", bonusDictionary );

		Singleton<cDailyBonusView>.Instance.Open( bonusDay, bonusType, amount );
		NGUITools.SetActive( Singleton<cHUD>.Instance.hudRefs.menuBlocker, true );
	}

	/// <summary>
	/// Maps i218, i219, i220 and i221 to days 1 to 4; any other value gives day 5.
	/// </summary>
	private int GetBonusDay()
	{
		string dayKey = GenericHelper.GetString( "i805", Singleton<cData>.Instance.GameData.DailyBonusDict );
		if ( dayKey == "i218" ){
			return 1;
		} else if( dayKey == "i219") {
			return 2;
		} else if( dayKey == "i220" ) {
			return 3;
		} else if( dayKey == "i221" ) {
			return 4;
		} else {
			return 5;
		}
	}

	public void Close()
	{
		Singleton<cDailyBonusView>.Instance.Close();
		// The menu blocker is turned off on the next frame, not at once.
		Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
		Singleton<cIso>.Instance.isUIOpen = false;
	}
}
