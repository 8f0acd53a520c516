/*
 * Toggles the two reward tips of one VIP tier row. A click on a hidden tip fades it in over 2 s,
 * holds it for 0.5 s, fades it out over 2 s, then hides it. A click while the tip shows kills that
 * sequence and hides the tip at once. Sequence ids join a prefix with the row's badge number text,
 * so each row's tween can be found and killed on its own.
 */
using UnityEngine;
using DG.Tweening;

public class eVipDetailItemClick : MonoBehaviour 
{
	private rVipDetailItem refs;

	public eVipDetailItemClick() {}
	public void Start()
	{
		// Clicks rely on Start having filled refs from the rVipDetailItem on the same GameObject.
		refs = gameObject.GetComponent<rVipDetailItem>();
	}

	public void Reward1Click()
	{
		if(refs.reward1Tip.gameObject.activeSelf)
		{
			DOTween.Kill("FADE_ANIM_VIP1" + refs.badgeNumberLbl.text);
			NGUITools.SetActive(refs.reward1Tip.gameObject, false);
			return;}

		// Alpha is set to 0 before activation so the fade-in starts from invisible.
		refs.reward1Tip.alpha = 0;
		NGUITools.SetActive(refs.reward1Tip.gameObject, true);

		Sequence s = DOTween.Sequence();
		s
			.Append(DOTween.ToAlpha( () => refs.reward1Tip.color, x => refs.reward1Tip.color = x, 1, 2f))
			.AppendInterval(0.5f)
			.Append(DOTween.ToAlpha( () => refs.reward1Tip.color, x => refs.reward1Tip.color = x, 0, 2f))
			.AppendCallback(Reward1AnimComplete)
			.SetRecyclable(true)
			.SetId("FADE_ANIM_VIP1" + refs.badgeNumberLbl.text);
		s.Play();
		DebugUtility.Debug.Log("FADE_ANIM_VIP1" + refs.badgeNumberLbl.text);
	}

	public void Reward2Click()
	{
		if(refs.reward2Tip.gameObject.activeSelf)
		{
			DOTween.Kill("FADE_ANIM_VIP2" + refs.badgeNumberLbl.text);
			NGUITools.SetActive(refs.reward2Tip.gameObject, false);
			return;
		}

		refs.reward2Tip.alpha = 0;
		NGUITools.SetActive(refs.reward2Tip.gameObject, true);

		Sequence s = DOTween.Sequence();
		s
			.Append(DOTween.ToAlpha( () => refs.reward2Tip.color, x => refs.reward2Tip.color = x, 1, 2f))
			.AppendInterval(0.5f)
			.Append(DOTween.ToAlpha( () => refs.reward2Tip.color, x => refs.reward2Tip.color = x, 0, 2f))
			.AppendCallback(Reward2AnimComplete)
			.SetRecyclable(true)
			.SetId("FADE_ANIM_VIP2" + refs.badgeNumberLbl.text);
		s.Play();
	}

	public void Reward1AnimComplete()
	{
		NGUITools.SetActive(refs.reward1Tip.gameObject, false);
	}

	public void Reward2AnimComplete()
	{
		NGUITools.SetActive(refs.reward2Tip.gameObject, false);
	}
}
