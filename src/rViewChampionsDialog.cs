/*
 * Holds the champions dialog's title and its card objects, which are read by index 0 to 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class rViewChampionsDialog : MonoBehaviour
{
	public UILabel 					titleLabel;
	public List<GameObject> 		championCardList;
}
