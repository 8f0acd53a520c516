/*
 * Plays the reward dialog shown when a hub is completed and steps the player through its stages.
 * Open stores the gems, hero and item values, creates the dialog under the HUD camera, turns off
 * the hub map's 2D camera event handling and starts ScaleDialog, whose chest pulse enables the
 * chest button. OpenChest then plays the chest frames and shows the gem reward, while
 * ShowRewardedHero and ShowRewardItem are public, are not called within this class, and swap the
 * hero and item containers. The close button appears only in ShowRewardItem, and Close checks for
 * a level-up, restores the camera event handling and destroys the dialog.
 */
using UnityEngine;
using DG.Tweening;

public class cHubCompletionView : Singleton <cHubCompletionView>
{
	/// <summary>
	/// Set in Open; every other method reads the dialog through it, so none of them may run before
	/// Open.
	/// </summary>
	private rHubCompletionView hubCompletionViewRef;
	private int rewardedGems;
	private mHero rewardedHero;
	private mIsoObjectExt rewardedItem;

	private cHubCompletionView ()
	{
		
	}

	/*
	 * Public Methods
	 */
	public void Open (int rewardGems, mHero rewardHero, mIsoObjectExt rewardItem)
	{
		rewardedGems = rewardGems;
		
		rewardedHero = rewardHero;
		
		rewardedItem = rewardItem;

		GameObject hubCompletionView = Instantiate (Resources.Load ("HubCompletionView")) as GameObject;

		hubCompletionView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;

		hubCompletionView.transform.localPosition = Vector3.zero;
		
		hubCompletionView.transform.localScale = Vector3.one;
		
		hubCompletionViewRef=hubCompletionView.GetComponent<rHubCompletionView>();
		
		// Passes false here and true in Close, so the two calls must stay paired or the hub map
		// keeps the state set here.
		Singleton <cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
		
		// The chest button stays disabled until ScaleUpDownChest starts the pulse, and the close
		// button stays hidden until ShowRewardItem.
		hubCompletionViewRef.chestButton.enabled=false;
		
		NGUITools.SetActive(hubCompletionViewRef.closeButton.gameObject,false);
		
		ScaleDialog ();
	}

	public void Close ()
	{
		cLevelUp.Instance.CheckForLevelUp();
		
		Singleton <cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		
		Destroy(hubCompletionViewRef.gameObject);
	}

	/*
	 * Private Methods
	 */
	private void ScaleDialog ()
	{
		// The dialog starts at zero scale with background and glow fully transparent, so the
		// sequence below grows and fades them in from nothing.
		hubCompletionViewRef.dialogContainer.transform.localScale = Vector3.zero;

		hubCompletionViewRef.background.alpha = 0;

		hubCompletionViewRef.glow.alpha = 0;

		NGUITools.SetActive (hubCompletionViewRef.background.gameObject, true);

		NGUITools.SetActive (hubCompletionViewRef.glow.gameObject, true);

		Singleton<cAudio>.Instance.PlaySfxHubCompletion ();

		Sequence sequence = DOTween.Sequence ();

		// Timeline: the dialog scales to full size over 0.5 s and shakes for 0.25 s, then glow and
		// background fade to alpha 1 together over 0.25 s because Join runs them in parallel, so
		// ScaleUpDownChest fires at 1.0 s. The glow rotation is inserted at the 2 s mark, apart
		// from that chain.
		sequence.Append (hubCompletionViewRef.dialogContainer.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.InExpo))			
				.Append (hubCompletionViewRef.dialogContainer.transform.DOPunchPosition (new Vector3 (15f, 15f, 0f), 0.25f, 50, 1f, false))
				.Append(DOTween.ToAlpha (() => hubCompletionViewRef.glow.color, x => hubCompletionViewRef.glow.color = x, 1f, 0.25f))	
				.Join(DOTween.ToAlpha (() => hubCompletionViewRef.background.color, x => hubCompletionViewRef.background.color = x, 1f, 0.25f))
				.AppendCallback (ScaleUpDownChest).
				InsertCallback (2f, delegate() 
			{
				RotateGlow (hubCompletionViewRef.glow);
			}).Play ();
	}

	private void RotateGlow (UISprite glow)
	{
		Sequence sequence = DOTween.Sequence ();	
		// Adds -360 degrees around the local z axis every 25 s at a constant rate; SetLoops(-1)
		// repeats it without end.
		sequence.Append (glow.transform.DORotate (new Vector3 (0, 0, -360), 25f, RotateMode.LocalAxisAdd).SetEase (Ease.Linear));
		sequence.SetLoops (-1);
		sequence.Play ();
	}

	private void ScaleUpDownChest()
	{		
		Sequence sequence = DOTween.Sequence();

		// One cycle grows the chest to 1.02, shrinks it to 0.97 and returns it to 1 at 0.5 s per
		// step, then waits 3 s, so the chest pulses once every 4.5 s until the tween is killed.
		sequence.Append (hubCompletionViewRef.chest.transform.DOScale (new Vector3 (1.02f, 1.02f, 1.02f), 0.5f).SetEase (Ease.OutSine))
				.Append (hubCompletionViewRef.chest.transform.DOScale (new Vector3 (0.97f, 0.97f, 0.97f), 0.5f).SetEase (Ease.OutSine))
				.Append (hubCompletionViewRef.chest.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutSine))
				.AppendInterval (3f);

		sequence.SetLoops (-1);

		sequence.Play ();

		// OpenChest kills the pulse by this id, so the string must match the one passed there.
		sequence.id = "HUB_COMPLETION_CHEST_ANIMATION";

		// The chest becomes tappable only after the intro has reached this callback, so OpenChest
		// cannot run during the intro.
		hubCompletionViewRef.chestButton.enabled=true;
	}

	public void OpenChest ()
	{		
		KillAnimation ("HUB_COMPLETION_CHEST_ANIMATION");

		Sequence sequence = DOTween.Sequence ();

		// Both callbacks sit at time zero of an otherwise empty sequence, so they fire in order on
		// the same update: the gem is revealed as the chest frames start, not after they finish.
		sequence.AppendCallback(RunChestAnimationFrames).AppendCallback(ShowRewardGem).Play ();
	}

	private void ShowRewardGem ()
	{
		hubCompletionViewRef.rewardItemContainer.transform.localScale = Vector3.zero;

		NGUITools.SetActive (hubCompletionViewRef.rewardItemContainer.gameObject, true);

		NGUITools.SetActive (hubCompletionViewRef.rewardGem.gameObject, true);

		NGUITools.SetActive (hubCompletionViewRef.rewardItemImage.gameObject, false);

		// Shows, for example, "50 gems" when rewardGems is 50; the suffix is fixed text, not a
		// localized string.
		hubCompletionViewRef.rewardLabel.text = rewardedGems.ToString() + " gems";

		Singleton<cAudio>.Instance.PlaySfxHubCompletionRewardGem ();

		Sequence sequence = DOTween.Sequence ();

		sequence.Append (hubCompletionViewRef.rewardItemContainer.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.InExpo))
				.Append (hubCompletionViewRef.rewardItemContainer.transform.DOPunchPosition (new Vector3 (15f, 15f, 0f), 0.25f, 50, 1f, false))
				.AppendCallback (delegate() 
			{
				RotateGlow (hubCompletionViewRef.rewardGlow);
			}).Play ();

		//hide chest button
		hubCompletionViewRef.chestButton.enabled=false;
	}

	public void ShowRewardedHero ()
	{
		// Hides the item container that ShowRewardGem left visible before the hero card pops in.
		ResetRewardItem ();
		
		UpdateHeroData ();

		hubCompletionViewRef.rewardHeroContainer.transform.localScale = Vector3.zero;

		NGUITools.SetActive (hubCompletionViewRef.rewardHeroContainer.gameObject, true);
		
		Singleton<cAudio>.Instance.PlaySfxQuestGetHero();
		
		Sequence sequence = DOTween.Sequence ();
		
		sequence.Append (hubCompletionViewRef.rewardHeroContainer.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.InExpo))
				.Append (hubCompletionViewRef.rewardHeroContainer.transform.DOPunchPosition (new Vector3 (15f, 15f, 0f), 0.25f, 50, 1f, false))
				.AppendCallback (delegate() 
			{
				RotateGlow (hubCompletionViewRef.rewardHeroGlow);
			}).Play ();
	}
	
	private void UpdateHeroData ()
	{
		hubCompletionViewRef.gradeLabel.text = rewardedHero.GetGradeName();

		hubCompletionViewRef.heroNameLabel.text = rewardedHero.GetModifiedHeroName();

		hubCompletionViewRef.attackLabel.text = rewardedHero.Attack.ToString();

		hubCompletionViewRef.defenseLabel.text = rewardedHero.Defense.ToString();

		hubCompletionViewRef.skillLabel.text = rewardedHero.GetHeroSkillName();

		hubCompletionViewRef.orderLabel.text = rewardedHero.GetOrderName();

		hubCompletionViewRef.skillDescriptionLabel.text = rewardedHero.GetHeroSkillDescription();

		hubCompletionViewRef.heroDescriptionLabel.text = rewardedHero.GetHeroDescription();
		
		hubCompletionViewRef.masteryLabel.text = rewardedHero.Mastery.ToString()+"/"+rewardedHero.GetMasteryCap();
		
		// Grade and Order are 1-based, so grade 1 lights gradeIconList[0]; a value of 0 or one
		// past the list size throws.
		NGUITools.SetActive (hubCompletionViewRef.gradeIconList[rewardedHero.Grade - 1].gameObject, true);

		NGUITools.SetActive (hubCompletionViewRef.orderIconList[rewardedHero.Order - 1].gameObject, true);

		hubCompletionViewRef.heroImage.mainTexture = rewardedHero.GetImageNameAccToEvolution ();

		LoadEvolutionStars ();

		// A Level of 0 leaves the progress bar hidden. The float casts prevent integer division:
		// level 5 of max 20 fills 0.25, where int division would give 0.
		if (rewardedHero.Level != 0) {
			
			NGUITools.SetActive (hubCompletionViewRef.progressBarPlaceholder.gameObject, true);
			hubCompletionViewRef.progressBar.fillAmount = (float)rewardedHero.Level / (float)rewardedHero.GetMaxLevel ();
			hubCompletionViewRef.levelLabel.text=cLocale.Instance.GetString("KEY_LEVEL")+":"+rewardedHero.Level.ToString()+"/"+rewardedHero.GetMaxLevel().ToString();
		}
	}
	
	private void LoadEvolutionStars (){		
		
		// Activates the first Evolution stars, so Evolution 3 turns on stars 0 to 2; the list must
		// hold at least Evolution entries.
		for (int i = 0; i < rewardedHero.Evolution; i++) {
			
			NGUITools.SetActive (hubCompletionViewRef.evolutionStarList [i].gameObject, true);
		}				
	}
	
	private void ResetRewardItem ()
	{
		NGUITools.SetActive (hubCompletionViewRef.rewardItemContainer.gameObject, false);
	}

	public void ShowRewardItem ()
	{
		// Hides the hero card and reuses the gem's item container with the gem swapped for the
		// item image, then reveals the close button, making this the last stage before Close.
		NGUITools.SetActive (hubCompletionViewRef.rewardHeroContainer.gameObject, false);

		hubCompletionViewRef.rewardItemContainer.transform.localScale = Vector3.zero;

		NGUITools.SetActive (hubCompletionViewRef.rewardItemContainer.gameObject, true);

		NGUITools.SetActive (hubCompletionViewRef.rewardGem.gameObject, false);

		NGUITools.SetActive (hubCompletionViewRef.rewardItemImage.gameObject, true);

		Singleton<cAudio>.Instance.PlaySfxHubCompletionRewardItem ();

		Sequence sequence = DOTween.Sequence ();

		sequence.Append (hubCompletionViewRef.rewardItemContainer.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.InExpo))
				.Append (hubCompletionViewRef.rewardItemContainer.transform.DOPunchPosition (new Vector3 (15f, 15f, 0f), 0.25f, 50, 1f, false))
				.AppendCallback (delegate() 
			{
				RotateGlow (hubCompletionViewRef.rewardGlow);
			}).Play ();

		NGUITools.SetActive (hubCompletionViewRef.closeButton.gameObject, true);
	}


	private void RunChestAnimationFrames ()
	{
		// The chest must carry an SNSUISpriteAnimation; prefix and frame rate are set before Play
		// so the run uses the chest frames at the rate from kQuests.
		SNSUISpriteAnimation spriteAnimation = hubCompletionViewRef.chest.GetComponent<SNSUISpriteAnimation> ();
		
		spriteAnimation.namePrefix = "ChestFrame_";
		
		spriteAnimation.framesPerSecond = kQuests.HUB_COMPLETION_CHEST_FRAME_RATE;
		
		spriteAnimation.Play ();
	}
	
	public void KillAnimation (string tweenID)
	{
		// Kills every DOTween tween tagged with this id.
		DOTween.Kill (tweenID);
	}
}
