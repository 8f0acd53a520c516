// Stand-in for iTween (headless): the game only stops tweens, and none run headless.
using UnityEngine;

public static class iTween
{
	public static void Stop(GameObject target) { }
}
