/*
 * Holds one help row's four labels, filled from one rank entry.
 */
using UnityEngine;

public class rHelpCell : MonoBehaviour {


	public rHelpCell (){}

    public UILabel titleLbl;

    public UILabel requirementLbl;
    public UILabel supplyLimitLbl;
    public UILabel supplyQualityLbl;
}
