/*
 * Declares an empty MonoBehaviour component with no fields.
 */
using UnityEngine;

public class rManageAlliance : MonoBehaviour {
	
}
