/*
 * Empty MonoBehaviour for the champions panel, declaring only a protected constructor.
 */
using UnityEngine;



public class eChampionsPanel : MonoBehaviour {
    protected eChampionsPanel() { }
}
