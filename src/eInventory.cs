/*
 * Button handlers on the inventory screen that forward close and tab clicks to cInventory.
 */
using UnityEngine;

public class eInventory : MonoBehaviour 
{	
	public void Close()
	{
		Singleton<cInventory>.Instance.Close();
	}
	
	public void InventoryClick()
	{
		Singleton<cInventory>.Instance.LoadInventory();
	}
	
	public void StorageClick()
	{
		Singleton<cInventory>.Instance.LoadStorage();
	}
}
