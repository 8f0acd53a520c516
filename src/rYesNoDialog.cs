/*
 * Labels and panel of the yes/no prefab; cYesNoDialog fills the labels and may raise the panel's
 * depth.
 */
using UnityEngine;

public class rYesNoDialog : MonoBehaviour {

	public UILabel title;
	public UILabel text;
	public UILabel yesButtonText;
	public UILabel noButtonText;
	
	public UIPanel dialogPanel;

}
