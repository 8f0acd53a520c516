/*
 * Holds the champions panel's tutorial arrow, card container, card objects, reference sprite and
 * guidance label.
 */
using UnityEngine;

using System.Collections.Generic;

public class rChampionsPanel : MonoBehaviour {
	public GameObject tutorialArrow;
	public GameObject championCardsContainer;
	public UISprite referenceSprite;
	public List<GameObject> championCardList;
	public UILabel guidanceLabel;

	protected rChampionsPanel() { }
}
