//
//	eHallOfLegendsCollisions.cs

using UnityEngine;

public class eHallOfLegendsCollisions : MonoBehaviour {
	// ATTRIBUTES
	// - Serializable
	// - Private
	
	// COMPONENT MANAGEMENT METHODS
	
	// PUBLIC METHODS
	
	// POOL MANAGEMENT METHODS
	
	// EVENT HANDLING METHODS	
	void OnTriggerEnter(Collider other)
	{
		// Colliders with this tag must also carry rHallOfLegendsCell, or GetComponent returns null
		// and the access throws.
		if(other.CompareTag("HOLHonorCollider"))
		{
			NGUITools.SetActive(other.GetComponent<rHallOfLegendsCell>().cellObject,true);
		}
		
	}
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("HOLHonorCollider"))
		{
			NGUITools.SetActive(other.GetComponent<rHallOfLegendsCell>().cellObject,false);
		}
	}
}
