/*
 * Button handlers that forward the tier-up dialog's gift, VIP and close actions to
 * cVipTierUpDialog.Instance.
 */
using UnityEngine;

public class eVipTierUpDialog : MonoBehaviour 
{
	public eVipTierUpDialog() {}
	public void OpenGifts()
	{
		cVipTierUpDialog.Instance.OpenGifts();
	}

	public void OpenVip()
	{
		cVipTierUpDialog.Instance.OpenVip();
	}

	public void Close()
	{
		cVipTierUpDialog.Instance.Close();
	}
}
