using UnityEngine;

public class PinchZoom : MonoBehaviour {
	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
	public float speed = 0.1f;
	public float MINSCALE = 2f;
	public float MAXSCALE = 5f;
	public float minPinchSpeed = 5f;
	public float varianceInDistances = 5f;
	public Camera selectedCamera;
	private float touchDelta = 0f;
	private Vector2 prevDist = new Vector2(0f, 0f);
	private Vector2 curDist = new Vector2(0f, 0f);
	private float speedTouch0 = 0f;
	private float speedTouch1 = 0f;
	

	

	void Update()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if(Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					float speedZeroTouchPos=0f;
					Vector2 diff  = (Input.GetTouch(0).position - Input.GetTouch(1).position);
					// Distance between the touches one frame earlier, found by subtracting each
					// touch's delta.
					Vector2 diff1 = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
					speedZeroTouchPos = diff.magnitude - diff1.magnitude; // to get the value whether to zoom out or zoom in 
					// These speeds, like touchDelta, MINSCALE, MAXSCALE and the zoom-speed fields,
					// do not affect the zoom here.
					float speed2a = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
					float speed2b = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;
					// A spread of 1 pixel or less, including any pinch inward, grows
					// orthographicSize and zooms out; a wider spread zooms in. Each frame moves by
					// speed, clamped to 0.4 to 2.
					if(speedZeroTouchPos <=1f)
					{
						selectedCamera.orthographicSize=Mathf.Clamp(selectedCamera.orthographicSize+(1*speed),0.4f,2);

					}
					else
					{
					    selectedCamera.orthographicSize=Mathf.Clamp(selectedCamera.orthographicSize-(1*speed),0.4f,2);
					}	
					NGUIDebug.Log("---------"+selectedCamera.orthographicSize);
				}
			}
		}
	}
}
