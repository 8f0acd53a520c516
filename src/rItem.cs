/*
 * Widget references for one reward slot, written by cOffersView.DisplayingSingleItem.
 */
using UnityEngine;

public class rItem : MonoBehaviour
{

	public UILabel itemName;
	public UILabel itemCount;
	public UITexture itemImage;
	
}
