/*
 * Holds the labels that cWelcomeBack localizes when it opens the screen.
 */
using UnityEngine;

public class rWelcomeBack : MonoBehaviour
{
	public UILabel title;
	public UILabel message;
	public UILabel newUserBtnText;
	public UILabel recoverAccountBtnText;
	public UILabel ceateNewUserLblText;
}
