using UnityEngine;

/// <summary>
/// Each frame keeps the overlay lined up with the tk2d camera anchor and the iso view's zoom,
/// converted to NGUI units.
/// </summary>
public class eIsoFollower : MonoBehaviour
{
	public UIRoot root;
	public tk2dCameraAnchor target;
	float screenFactor;
	Transform isoView;
	
	// Use this for initialization
	void Start ()
	{
		// Pixels to NGUI units. It is read once, so a later change in screen height is not picked
		// up.
		screenFactor = (float)root.activeHeight / Screen.height;
		isoView = gState.world.isoView.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.localPosition = target.AnchorOffsetPixels * screenFactor;
		transform.localScale = isoView.localScale * screenFactor;
	}
}
