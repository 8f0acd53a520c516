using UnityEngine;

/// <summary>
/// Empty component with no members.
/// </summary>
public class mAllianceViewsData : MonoBehaviour {
	public mAllianceViewsData (){}
}
