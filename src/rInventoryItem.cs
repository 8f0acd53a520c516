/*
 * Per-cell data set by cInventoryView when a cell is built and read by eInventoryItem on click.
 */
using UnityEngine;

public class rInventoryItem : MonoBehaviour
{
	public int itemId;
	public string instanceId;
	public int itemType;
	public int count;
	public UILabel itemName = null;
	public UILabel itemCount = null;
	public bool isStored = false;
	public UITexture image = null;
	public UILabel attackCount = null;
	public UILabel defenceCount = null;
}
