/*
 * Holds the inspector-assigned widgets of the altar prefab. cAltarMainPanelView reads every field
 * here except tutorialBlocker.
 */
using UnityEngine;

public class rAltarMainPanel : Singleton<rAltarMainPanel> 
{
	public UILabel titleLabel;
	
	public UILabel goldLabel;
	public UILabel gemsLabel;
	
	public UILabel assignButtonLabel;
	public UILabel enhanceButtonLabel;
	public UILabel evolveButtonLabel;
	public UILabel summonButtonLabel;
	
	/// <summary>
	/// Each tab has two foreground textures, and the view always switches the two of them on or off
	/// together.
	/// </summary>
	public UITexture championsForeground1;
	public UITexture championsForeground2;
	
	public UITexture enhanceForeground1;
	public UITexture enhanceForeground2;
	
	public UITexture evolveForeground1;
	public UITexture evolveForeground2;
	
	public UITexture summonForeground1;
	public UITexture summonForeground2;
	
	public UIButton assignButton;
	public UIButton enhanceButton;
	public UIButton evolveButton;
	public UIButton summonButton;
	public UIButton closeButton;

    public GameObject tutorialBlocker;

	protected rAltarMainPanel()
	{
	}
}
