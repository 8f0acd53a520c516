/*
 * Shows the result of a summon: the confirmed heroes, an optional bonus hero and a rotating
 * background glow. OpenSummonResultScreen stores the heroes and the crate id, and SummonAgain
 * later uses that id to buy the same crate again. Closing destroys the screen and refreshes the
 * altar panel's resource labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class cSummonResult : Singleton<cSummonResult>
{
	private rSummonResult summonResultRef;
	private GameObject summonResult;
	private List<mHero> summonConfirmedHeroes;
	private mHero summonBonusHero;
	private string summonCrateID;

	protected cSummonResult()
	{
	}
	
	public string SummonCrateID
	{
		get
		{
			return summonCrateID;
		}
	}

	public void OpenSummonResultScreen(List<mHero> confirmedHeroes, mHero bonusHero, string crateID)
	{
        Singleton<cAudio>.Instance.PlaySfxSummon();

		summonResult = UnityEngine.Object.Instantiate(Resources.Load("SummonResult")) as GameObject;
		
		Singleton<cViewStack>.Instance.PushView(summonResult, CloseSummonResultScreen);
		
		summonResult.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		summonResult.transform.localPosition = UnityEngine.Vector3.zero;
		summonResult.transform.localScale = UnityEngine.Vector3.one;
		
		summonResultRef = summonResult.GetComponent<rSummonResult>();
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_VIEW_HEROES", summonResultRef.viewYourHeroesButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUMMON_AGAIN", summonResultRef.summonAgainButtonLabel);
		
		summonCrateID = crateID;
		
		summonConfirmedHeroes = confirmedHeroes;
		summonBonusHero = bonusHero;
		
		Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_SUMMONED", summonResultRef.titleTexture, true);
		
		
		if(summonBonusHero != null)
		{
			summonResultRef.bonusHeroName.text = summonBonusHero.GetModifiedHeroName();
			summonResultRef.bonusHeroAttack.text = summonBonusHero.BaseAttack.ToString();
			summonResultRef.bonusHeroDefense.text = summonBonusHero.BaseDefense.ToString();
			summonResultRef.bonusHeroImage.mainTexture = summonBonusHero.GetImageNameAccToEvolution();
		}
		else
		{
			// With no bonus hero, its container is hidden and the confirmed heroes' container is
			// moved to x = 0, keeping its y and z.
			NGUITools.SetActive(summonResultRef.BonusHeroContainer, false);
			
			Vector3 confirmHeroPosition = summonResultRef.confirmedHeroesContainer.transform.localPosition;
			
			confirmHeroPosition.x = 0;						
			summonResultRef.confirmedHeroesContainer.transform.localPosition = confirmHeroPosition;
		}
		
		int count = 0;
		
		// Fills label slots by position, so each list in the reference must hold at least as many
		// entries as there are confirmed heroes, or the index throws. Extra slots keep their
		// prefab content.
		foreach(mHero hero in summonConfirmedHeroes)
		{
			summonResultRef.confirmedHeroesName[count].text = hero.GetModifiedHeroName();
			summonResultRef.confirmedHeroesAttack[count].text = hero.BaseAttack.ToString();
			summonResultRef.confirmedHeroesDefense[count].text = hero.BaseDefense.ToString();
			summonResultRef.confirmedHeroesImage[count].mainTexture = hero.GetImageNameAccToEvolution();
			
			count++;
		}
		
		var mSequence = DOTween.Sequence();
		
		// One 25-second linear turn of -360 degrees around the local z axis, added to the current
		// rotation.
		mSequence.Insert(0.0f,summonResultRef.bgGlowTransform.DORotate(new Vector3(0, 0, -360),25.0f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
		
		// Repeats the turn 1000000 times, about 25,000,000 seconds in all.
		mSequence.SetLoops(1000000);
		
		mSequence.Play();
	}

	public void CloseSummonResultScreen()
	{
		summonResult = null;
		Singleton<cAltarMainPanel>.Instance.UpdateResourceLabels();
		UnityEngine.Object.Destroy(summonResultRef.gameObject);
	}

    public void SummonAgain()
	{
		Singleton<cAltarMainPanel>.Instance.UpdateResourceLabels();
		
		mCrate crate = null;
		
		foreach(KeyValuePair<string, mCrate> kvp in Singleton<cData>.Instance.GameData.SummonCrateItems)
		{
			// Keys are unique, so at most one crate matches. If none does, crate stays null and is
			// passed on as is.
			if(kvp.Key == summonCrateID.ToString())
			{		
				crate = kvp.Value;
			}
		}
		
		// The confirmation dialog, or the need-diamonds dialog, is shown before this screen is
		// destroyed.
		Singleton<cSummonPanel>.Instance.BuyCrate(crate);		
		
		CloseSummonResultScreen();
		
	}

    public void ViewYourHeroes()
	{		
		Singleton<cViewYourHeroesDialog>.Instance.Open();
	}
}
