/*
 * Inspector-assigned widget references for the message dialog. cAllianceMessageView reads them to
 * set labels and limits, and eAllianceMessageDialog reads them on submit.
 */
using UnityEngine;

public class rAllianceMessageDialog : MonoBehaviour
{
	public UIButton OkButton;
	public UIButton NoButton;
	public UIButton closeButton;
	public UILabel recepientName;
	public UIInput messageInput;
	public UIInput subjectInput;
	public UILabel toLabel;
	public UILabel subjectLabel;
	public UILabel OkBtnLabel;
	public UILabel NoBtnLabel;
	public UILabel msgCharCount;
}
