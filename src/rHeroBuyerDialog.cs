/*
 * Holds the hero buyer dialog's scroll panel and grid widgets.
 */
using UnityEngine;

public class rHeroBuyerDialog : MonoBehaviour {

	public UIPanel scrollPanel ;

	public UIGrid grid;

}
