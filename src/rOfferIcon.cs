/*
 * References to the offer icon's texture, countdown label and title label, which cHUD writes.
 */
using UnityEngine;

public class rOfferIcon : MonoBehaviour {

	public UITexture icon;

	public UILabel timerLbl;

	public UILabel titleLbl;
}
