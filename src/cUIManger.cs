/*
 * Switches between the start and loading scenes, closing the active screen before loading the next
 * one.
 */
using UnityEngine;

public class cUIManger : Singleton<cUIManger>
{    
	public UI activeId = UI.none;    

	public enum UI
		{            
			none = 0,            
			Start,            
			Loading,
		}
	
	protected cUIManger()
		{
		}

	public void Initialize()
	{        
	}
	
	/// <summary>
	/// UI.none closes the active screen but loads no scene, and activeId changes only inside
	/// LoadScene.
	/// </summary>
	public void SetUI(UI id)
	{
		switch (activeId)
		{
			case UI.Start:            
				Singleton<cStart>.Instance.OnClose();
				break;
			case UI.Loading:           
				Singleton<cLoading>.Instance.Close();
				break;
			default:     
				break;
		}
		
		switch (id)
		{
			case UI.Start:            
				LoadScene( "StartScene", UI.Start);
				break;
			case UI.Loading:            
				LoadScene("LoadingScene", UI.Loading);
				break;
			default:            
				break;
		}  
	}
	
	/// <summary>
	/// Records the new id right after the level load call.
	/// </summary>
	public void LoadScene(string name, UI id)
	{
		Application.LoadLevel(name);
		activeId = id;
	}
}
