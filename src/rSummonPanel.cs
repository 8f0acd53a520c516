/*
 * Holds the summon panel's scroll panel and the grid that cSummonPanelView fills with crate cells.
 */
using UnityEngine;

public class rSummonPanel : MonoBehaviour
{	
	public UIPanel scrollPanel;
    public UIGrid grid;

	protected rSummonPanel()
	{
	}
}
