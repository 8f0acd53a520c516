//
//	rHallOfLegendsCell.cs

using UnityEngine;

/// <summary>
/// Holds the content object that the collision trigger shows and hides.
/// </summary>
public class rHallOfLegendsCell : MonoBehaviour {
// ATTRIBUTES
	// - Serializable
	public GameObject cellObject;
}
