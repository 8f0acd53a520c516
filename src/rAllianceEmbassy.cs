/*
 * Holds the embassy frame's close button and label references, set on the prefab.
 */
using UnityEngine;

public class rAllianceEmbassy : MonoBehaviour {

    public GameObject closeBtn;
    public UILabel embassyTitleLabel;
    public UILabel coinsLabel;
    public UILabel gemsLabel;

    public rAllianceEmbassy (){}
}
