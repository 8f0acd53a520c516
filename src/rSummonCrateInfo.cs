/*
 * Holds references to the crate info screen's widgets: its banner, scroll panel, cell objects, and
 * the bonus-chance, buy and cost labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class rSummonCrateInfo : MonoBehaviour
{
	public UITexture 			crateBanner;
	public UIPanel 				scrollPanel;

	public List<GameObject> 	CellList;

	public UILabel 				bonusChanceLabel;
	public UILabel				buyButtonLabel;
	public UILabel				crateCostLabel;
}
