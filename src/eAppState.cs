/*
 * Forwards Unity lifecycle events to cAppState. On Escape, once loading has completed with no
 * tutorial running and SNSLoader inactive, it closes the top cViewStack view or asks to quit.
 */
using UnityEngine;

public class eAppState : MonoBehaviour 
{
	static bool awakeCalled = false;

	void Awake()
	{
		awakeCalled = true;
	}

	void Start()
	{
		Singleton<cAppState>.Instance.Launched();
	}

	void Update ()
	{
		if( Input.GetKeyDown( KeyCode.Escape ))
		{
			if( SNSLoader.Instance.IsActive() == false && Singleton<cTutorial>.Instance.IsTutorialMode() == false && Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted)
			{
				if( Singleton<cViewStack>.Instance.IsViewOpen() == false )
				{
					Singleton<cAppState>.Instance.QuitConfirmation();
				}
				else
				{
					Singleton<cViewStack>.Instance.PeekView();
				}
			}
		}
	}

	void OnApplicationPause(bool paused)
	{
		if( paused )
		{
			awakeCalled = false;
			Singleton<cAppState>.Instance.Paused();
		}
		else
		{
			// Skips Resumed when Awake ran after the last pause.
			if(awakeCalled == false )
			Singleton<cAppState>.Instance.Resumed();
		}
	}

	void OnApplicationQuit()
	{
	}

	void OnDisable()
	{
	}
}
