using UnityEngine;

/// <summary>
/// Holds the scene references for an opened package: who sent it, what it held, and the button
/// that sends one back.
/// </summary>
public class rGiftOpened : MonoBehaviour 
{
	public UILabel titleLbl;
	public UITexture contentImage;
	public UILabel contentLbl;

	public GameObject sendBackBtn;
	public UILabel sendBackLbl;
	public UILabel okLbl;

	public mGiftSupply gift;
}
