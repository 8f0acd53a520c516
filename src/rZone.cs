/*
 * Widget references of a zone map prefab. The hub lists run in parallel, so entry i in each
 * belongs to the hub at position i of cZone.ZoneSpecificHubs.
 */
using UnityEngine;
using System.Collections.Generic;

public class rZone : MonoBehaviour 
{
	public UISprite woodenFrame;
	public UILabel titleLabel;
	
	public List<UIWidget> hubPackageList;
	public List<UISprite> hubIconList;
	public List<UISprite> hubProgressBarList;
	public List<UISprite> hubProgressBarHolderList;
	public List<UISprite> hubLockedIconList;
	public List<UISprite> notifyingPopupList;
	public List<UISprite> hubCompletedIconList;
	
	public List<UILabel> notifyingPopupLabelList;
	
	public List<UILabel> hubNameLabel;
	public List<UILabel> hubProgressPercentageLabelList;
}
