/*
 * Forwards the base market dialog's events to cBase: closing, going back, or loading the
 * buildings, defences, decors or floors tab.
 */
using UnityEngine;

public class eBaseClick : MonoBehaviour 
{
	public void CloseBaseDlg () 
	{
		Singleton<cBase>.Instance.CloseBaseDlg ();
	}

	public void Back () 
	{
		Singleton<cBase>.Instance.BackToMain ();
	}

	public void BuildingsTabClicked () 
    {
        Singleton<cBase>.Instance.LoadBaseBuildings();
	}

	public void DefenceTabClicked () 
	{
        Singleton<cBase>.Instance.LoadDefenceBuildings();
	}

	public void DecoreTabClicked () 
	{
        Singleton<cBase>.Instance.LoadDecors();
	}

	public void FloorsTabClicked () 
	{
        Singleton<cBase>.Instance.LoadFloors();
	}
}
