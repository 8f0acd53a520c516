/*
 * Drives the app lifecycle: launch setup, pause and resume handling, and quitting. Launched
 * configures the device and starts a coroutine that brings up the remaining singletons in order,
 * opening the loading screen last.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class cAppState : Singleton<cAppState>
{

	public void Launched(){

		// target fps for mobiles
		Application.targetFrameRate = 30;
		// registering debug callback for catching crashes.
		Singleton<cAppCrashes>.Instance.RegisterLogCallback();
		
		Singleton<cLoading>.Instance.InitialChecks();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		StartCoroutine( BeginLaunchSequence());

	}

	IEnumerator BeginLaunchSequence(){
	
		// Waits one frame before the rest of startup runs.
		yield return null;

		// initialize analytics
		Singleton<cAnalytics> .Instance.Initialize();
		// load playerprefs
		Singleton<cPlayerPrefs>.Instance.Load();
		// Load strings
		Singleton<cLocale>.Instance.Initialize();
		// cancel all notifications	
		Singleton<cLocalNotification>.Instance.CancelAllNotifications();
	
		Singleton<SNSLoader>.Instance.Create();
		
		Singleton<cLoading>.Instance.Open();
	}

	public void Resumed(){
		Singleton<cLoading>.Instance.GameResumed();
		Singleton<cLocalNotification>.Instance.CancelAllNotifications();

	}


	/// <summary>
	/// Saves game state and schedules local notifications on pause; Resumed cancels them again.
	/// </summary>
	public void Paused(){

		// save playerprefs
		Singleton<cGame>.Instance.SaveStateOnQuit();
		Singleton<cLoading>.Instance.GamePaused();

		Singleton<cLocalNotification>.Instance.ScheduleNotifications();
		
	}

	public void QuitConfirmation()
	{
		// Shows a yes/no dialog that wires OK to Quit and Cancel to QuitCancel, which does
		// nothing.
		Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION","KEY_QUIT_CONFIRMATION","KEY_OK","KEY_CANCEL",Quit,QuitCancel);
	}

	public void Quit(){
	
		// Notifications are scheduled and state is saved before the process is killed.
		Singleton<cLocalNotification>.Instance.ScheduleNotifications();
		// save playerprefs
		Singleton<cGame>.Instance.SaveStateOnQuit();

		Process.GetCurrentProcess().Kill();
		Application.runInBackground = false;
		
		Application.Quit();
	}

	public void QuitCancel(){
		
	}

}
