/*
 * Labels and panel on the common dialog; cCommonDialog may raise dialogPanel.depth above an open
 * yes/no dialog.
 */
using UnityEngine;

public class rCommonDlg : MonoBehaviour {

	public UILabel title;
	public UILabel text;
	public UILabel buttonText;

	public UIPanel dialogPanel;
}
