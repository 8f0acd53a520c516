/*
 * References to the dominion screen's objects, read by cDominion. Per-region arrays follow the
 * order of the farm regions; selectDominionLabel is offset by one, with entry 0 holding the first
 * key.
 */
using UnityEngine;

public class rDominion : Singleton<rDominion> 
{
    public GameObject dominionMenu;
	
	public GameObject dominionDialog;
	
	public GameObject dominionBlocker;
	
	public UILabel dominionMainLabel;
	
	public UILabel dominionDialogOkLabel;
	
	public GameObject[] dominionMap;
	
	public GameObject[] selectDominionDisableBtn;
	
	public GameObject[] selectDominionBtn;
	
	public GameObject[] dominionBtnLabel;
	
	public GameObject[] locks;
	
	public GameObject[] dimonds;

	public GameObject[] levels;

	public UILabel[] levelsToUnlock;

	public UILabel[] levelsToUnlockText;

	public UILabel[] selectDominionLabel;
	
	public GameObject currentCrown;
	
	public UILabel unlockDominionText;
	
	public UILabel cancelBtnLabel;
	
	public UILabel buyBtnLabel;
}
