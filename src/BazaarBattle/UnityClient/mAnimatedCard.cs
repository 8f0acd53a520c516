/*
 * Groups a card's texture, its transform and a parent transform as plain fields.
 */
using pd.common;
using UnityEngine;


namespace BazaarBattle.UnityClient
{
	public class mAnimatedCard
	{
		public UITexture tex;
		public Transform card;
		public Transform parent;
	}
}
