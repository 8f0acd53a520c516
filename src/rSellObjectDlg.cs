/*
 * Singleton label and image references for the sell dialog, filled by cSellObjectDlg.Show.
 */
using UnityEngine;

public class rSellObjectDlg : Singleton<rSellObjectDlg> {

	public UILabel title;
	public UILabel description;
	public UILabel okBtnText;
	public UITexture itemImage;

	
	protected rSellObjectDlg() {}
}
