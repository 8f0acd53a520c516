/*
 * Holds the help dialog's header labels, scroll grid and two fonts; cHelpGuideAlliance fills the
 * labels and reads the fonts.
 */
using UnityEngine;

public class rHelpAlliances : MonoBehaviour {

	public rHelpAlliances (){}

    public UILabel dialogTitle;
    public UILabel dialogText;

    public UILabel Title;

    public UILabel requirements;
    public UILabel supplyLimit;
    public UILabel supplyQuality;

    public UIScrollView scrollView;
    public UIGrid grid;

    public UIFont numbersFont;
    public UIFont textFont;
}
