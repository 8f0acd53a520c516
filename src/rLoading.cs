using UnityEngine;

/// <summary>
/// Scene references for the loading screen, found on the "Loading" object.
/// </summary>
public class rLoading : MonoBehaviour
{
	public GameObject UIRoot;
	public GameObject camera;

	public GameObject GameFixedSplash;
	public GameObject PromoSplash;
	public GameObject ExtendedSplash;
	public UITexture gameName;

	public UISlider LoadingBar;
	public UILabel LoadingText;
	public UILabel LoadingContinue;
	public UILabel buildVersionLabel;
}
