// Stand-in for the ParticleScaler asset-store component (headless): keeps the scale it is given; no particles are drawn.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
	/// <summary>The last relative scale set.</summary>
	public float relativeScale = 1f;

	public void SetRelativeScale(float scale)
	{
		relativeScale = scale;
	}
}
