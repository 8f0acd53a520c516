/*
 * Label references on the low-reputation prefab, filled by cLowRepDialog.Initialize from locale
 * strings and the player's reputation data.
 */
using UnityEngine;

public class rLowRepDialog : MonoBehaviour {

	public UILabel descLbl;
	public UILabel titleLbl;
	public UILabel currRepLbl;
	public UILabel currRepTitleLbl;
	public UILabel repAlphabetLbl;
	public UILabel reputationLbl;
	public UILabel hintLbl;
	
	
	protected rLowRepDialog() {}
}
