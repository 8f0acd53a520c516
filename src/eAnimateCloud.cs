using UnityEngine;

/// <summary>
/// Behaviour script to manage cloud animation.
/// </summary>
public class eAnimateCloud : MonoBehaviour
{
    // Variables
    /// <summary>
    ///  Stores left boundary value of x axis of the scene.
    /// </summary>
    public float leftBoundaryX;

    /// <summary>
    /// Stores right boundary value of x axis of the scene.
    /// </summary>
    public float rightBoundaryX;

    /// <summary>
    /// Stores top boundary value of y axis of the scene.
    /// </summary>
    public float topBoundaryY;

    /// <summary>
    /// Stores bottom boundary value of y axis of the scene.
    /// </summary>
    public float bottomBoundaryY;

    /// <summary>
    /// Set from an integer range, 50 to 99, in world units per second; it stays 0, so the cloud
    /// does not move, until StartAnimation runs.
    /// </summary>
    private int speedMutiplier;
    //Functions
    
    /// <summary>
    /// Places the cloud at the right boundary with a random height, speed and scale.
    /// </summary>
    public void StartAnimation()
    {
		float ypos = Random.Range(bottomBoundaryY, topBoundaryY);
		transform.localPosition = new Vector3(rightBoundaryX, ypos, 0);
		speedMutiplier = Random.Range(50, 100);
		// Random.Range with ints excludes the maximum, so the scale is only ever 1 or 2.
		gameObject.GetComponent<CCSprite>().Scale = Random.Range(1,3);
	}

    private void Update()
    {
        // Multiplying by deltaTime keeps the drift speed the same at any frame rate.
        transform.localPosition = new Vector3(transform.localPosition.x - Time.deltaTime * speedMutiplier, transform.localPosition.y, 0);
        // After the cloud passes the left edge it is sent back to the right edge with new random
        // values, so it loops without ever being destroyed.
        if (transform.localPosition.x <= leftBoundaryX)
        {
            StartAnimation();
        }
    }
    /// <summary>
    /// This function will call when animation clip is finished. It will remove current cloud from the view and add new cloud in the view.
    /// </summary>
    public void AnimationFinished()
    {
        StartAnimation();
    }
}
