/*
 * Forwards zone map button taps to cZone and turns a hub button's name into a hub index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class eZone : MonoBehaviour 
{
	public void CloseButtonTapped()
	{
		Singleton<cZone>.Instance.Close();
	}
	
	public void BackButtonTapped()
	{
		Singleton<cZone>.Instance.Back();
	}
	
	public void HubTapped( GameObject button )
	{
		string buttonTapped = button.name;
		string searchSpecifier = "Button";
        // Removes the first 'Button' and parses the rest as a 1-based number, so 'Button3' opens
        // hub index 2; any other leftover text makes Convert.ToInt32 throw.
        int index = buttonTapped.IndexOf( searchSpecifier );
        
		buttonTapped = index < 0 ? buttonTapped : buttonTapped.Remove( index, searchSpecifier.Length );
		
		int hubTapped = Convert.ToInt32(buttonTapped);
		
		Singleton<cZone>.Instance.OpenHub( hubTapped - 1 );
	}
}
