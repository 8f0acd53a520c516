/*
 * Holds the widgets of the ignored-players screen, which cIgnoredUserList reads and updates.
 */
using com.Fenvitec.Event;
using UnityEngine;

public class rIgnoredUserList : MonoBehaviour
{
	public UILabel headerLbl;
	public UILabel ignoreBtnLbl;
	public UISprite ignoreBtn;
	public UIScrollView ignoredUserList;
	public UIGrid ignoredUserGrid;
}
