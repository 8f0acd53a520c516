/*
 * Holds the widgets of one ignored-player row; cellNumber is the row's position in the list.
 */
using com.Fenvitec.Event;
using UnityEngine;

public class rIgnoredName : MonoBehaviour
{
	public UILabel nameLbl;
	public UISprite nameBtn;
	public UISprite checkMark;

	public int cellNumber;
}
