using UnityEngine;

/// <summary>
/// Widget references for the update dialog prefab.
/// </summary>
public class rUpdateDialog : MonoBehaviour
{
	public UITexture gameName;
	public UILabel textLbl;
	public UILabel yesBtnLbl;
	public UILabel noBtnLbl;
}
