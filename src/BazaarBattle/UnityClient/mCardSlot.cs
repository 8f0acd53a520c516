/*
 * Pairs a slot's hero, which may be null for an empty slot, with a flag saying whether the slot is
 * used.
 */
using UnityEngine;

namespace BazaarBattle.UnityClient
{
	public class mCardSlot
	{
		private UISprite 		heroSprite;

		public mCardSlot(mHero hero, bool used)
		{
			BattleHero = hero;
			IsUsed = used;
		}

		#region public member variables


		public mHero  			BattleHero {get;set;}
		public bool 			IsUsed {get;set;}
		
		#endregion
	}
}
