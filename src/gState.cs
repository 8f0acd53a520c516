using UnityEngine;

/// <summary>
/// Global game state reached from anywhere: the world scene's reference holder and the random
/// numbers of battles.
/// </summary>
public static class gState
{
	private static refWorld theWorld;

	/// <summary>
	/// The world scene's refWorld (views, cameras, layers, gesture controller), the one live in
	/// the scene; it is looked up again once a scene load has destroyed the one found before.
	/// </summary>
	public static refWorld world
	{
		get
		{
			if (theWorld == null)
			{
				theWorld = Object.FindObjectOfType(typeof(refWorld)) as refWorld;
			}
			return theWorld;
		}
	}

	/// <summary>
	/// Random numbers of the battle units.
	/// </summary>
	public static System.Random battleRNG = new System.Random();
}
