/*
 * Opens the hero book for the hero stored on the tapped champion card.
 */
using UnityEngine;

public class eViewChampionsCell : MonoBehaviour
{
	public void HeroTapped()
	{
		rViewChampionsCell cellRef = gameObject.GetComponent<rViewChampionsCell>();
        
        Singleton<cHeroBookPanel>.Instance.Open(cellRef.hero);
	}
}
