/*
 * Sends an attack on the row's opponent to cRaids, except in tutorial mode, where clicks do
 * nothing.
 */
using UnityEngine;

public class eAttackBtnClick : MonoBehaviour
{
	private rRaidsCell itemRef;

	public eAttackBtnClick()
	{
	}

	public void Start()
	{
		// Assumes the button is a direct child of an rRaidsCell.
		this.itemRef = base.gameObject.transform.parent.GetComponent<rRaidsCell>();
	}

	public void OnClick()
	{
		if (Singleton<cTutorial>.Instance.IsTutorialMode())
		{
			return;
		}
		Singleton<cRaids>.Instance.AttackBtnClicked(this.itemRef.playerName);
	}
}
