/*
 * Fills a bar over a time estimated from a shared running average, then hides the bar and floats
 * up to two "+value" stat icons before destroying itself. Each frame, Update adds to elapsedTime
 * and sets the fill to elapsedTime divided by averageTime. Once readyForDestroy is set and the
 * fill passes 1, DoAnimation runs, and animationStarted makes it act only once. SetupAnimation
 * must supply the icon data before that point. CancelAnimation zeroes iconCount, so completion
 * destroys the object at once.
 */
using UnityEngine;
using DG.Tweening;

public class eProgressBar : MonoBehaviour 
{
	public const string ICON_ARMY = "jump_army";
	public const string ICON_ATTACK = "jump_attack";
	public const string ICON_COINS = "jump_coins";
	public const string ICON_DEFENSE = "jump_defense";
	public const string ICON_ENERGY = "jump_energy";
	public const string ICON_REPUTATION = "jump_rep";
	public const string ICON_STAMINA = "jump_stamina";
	public const string ICON_EXPERIENCE = "jump_xp";
	public const string ICON_BASE_DEFENSE = "jump_base_defense";
	
	private const float maxTime = 1f;
	/// <summary>
	/// This is static, so every bar shares one estimate; it starts at 0.5 seconds and is capped at
	/// maxTime.
	/// </summary>
	private static float averageTime = 0.5f;
	
	public bool readyForDestroy;
	public UILabel caption;
	public UIWidget barWidget;
	public UIWidget barBgWidget;
	public UISprite animSprite1;
	public UILabel animLabel1;
	public UISprite animSprite2;
	public UILabel animLabel2;
	
	protected bool animationStarted;
	protected float elapsedTime;
	private UISprite fillBar;
	private int iconCount;
	private int depth;
	private string sprite1 = string.Empty;
	private string value1 = string.Empty;
	private string sprite2 = string.Empty;
	private string value2 = string.Empty;
	private Vector3 animCenter = Vector3.zero;

	void Start() {
		fillBar = barWidget.gameObject.GetComponent<UISprite>();
		fillBar.fillAmount = 0;
	}
	
	void Update() {
		
		elapsedTime += Time.deltaTime;
		
		if (readyForDestroy) {
			// This runs every frame while readyForDestroy is set, pulling the average toward
			// elapsedTime. With an average of 0.5 and 0.7 elapsed it becomes 0.6, and later frames
			// move it further.
			averageTime = (elapsedTime + averageTime) / 2f; // averages the last 2 build times
			if (averageTime > maxTime)
				averageTime = maxTime;			// ensures that building upgrades cant average out to over 1 second - looks crappy and unprofessional otherwise
		}

		// With 0.25 seconds elapsed and an average of 0.5, the bar is half full. Until
		// readyForDestroy is set, a full bar just stays clamped at 1.
		float progressBarFillAmount = elapsedTime / averageTime;
		fillBar.fillAmount = progressBarFillAmount;
				
		if (progressBarFillAmount > 1) {
			fillBar.fillAmount = 1;
			
			if (readyForDestroy) {
				barWidget.gameObject.SetActive (false);
				barBgWidget.gameObject.SetActive (false);
				caption.gameObject.SetActive(false);
				DoAnimation();
			}
		}
	}
	
	private void DoAnimation()
	{
		// Update keeps calling this after completion, so this flag stops the animation from
		// restarting.
		if (animationStarted)
			return;
		
		animationStarted = true;

		if (iconCount > 0)
		{
			// Only the first icon passes doDestroy, so its fade sequence is the one that destroys
			// the object when two icons play.
			DoStatBounce(animSprite1, animLabel1, sprite1, value1, true);
			
			if (sprite1 == ICON_COINS)
				Singleton<cAudio>.Instance.PlaySfxCoins();
		}
		if (iconCount > 1)
			DoStatBounce(animSprite2, animLabel2, sprite2, value2, false, true);
		
		// If we do not need to show the stat bounce, destroy the gameobject now
		if (iconCount == 0)
			DestroyMe();
	}
	
	private void DoStatBounce(UISprite sprite, UILabel label, string spriteName, string labelValue, bool doDestroy, bool leftSide = false)
	{
		// Set the sprite image for the animation
		sprite.gameObject.SetActive(true);
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect ();
		
		// Set the label value of the animation
		label.text = "+" + labelValue;
		
		// Set up the animation
		Transform sTransform = sprite.transform;
		sTransform.localPosition = animCenter;
		Vector3 finalPosition = sTransform.localPosition;
		Sequence animSequence = DOTween.Sequence();
		// Timeline: rise 50 units in 0.25 seconds, bounce back in 0.5, hold for 1, then drift up
		// 100 over 2. The fade starts at 1.75 seconds, lasts 2, then waits 1, so the destroy
		// callback fires at 4.75 seconds.
		animSequence.Append(sTransform.DOLocalMoveY(finalPosition.y + 50, 0.25f).SetEase(Ease.OutExpo));
		animSequence.Append(sTransform.DOLocalMoveY(finalPosition.y, 0.5f).SetEase(Ease.OutBounce));
		animSequence.AppendInterval(1f);
		animSequence.Append(sTransform.DOLocalMoveY(finalPosition.y + 100, 2));
		animSequence.Play();

		Sequence fadeSequence = DOTween.Sequence();
		fadeSequence.AppendInterval(1.75f);
		fadeSequence.Append(DOTween.ToAlpha(() => sprite.color, x => sprite.color = x, 0f, 2f));
		fadeSequence.AppendInterval(1.0f);
		if (doDestroy) {
			fadeSequence.AppendCallback(DestroyMe);
		}
		fadeSequence.Play();
		// The second icon drifts 70 units left and the first 70 units right, so the two separate.
		float finalX = leftSide ? -70f : 70f;
		sTransform.DOLocalMoveX(finalPosition.x + finalX, 0.75f);
	}
	
	protected virtual void DestroyMe()
	{
		Destroy(gameObject);
	}
	
	public void SetupAnimation(int iconCount, Vector3 animCenter, int depth, 
		string sprite1, string value1,
		string sprite2, string value2)
	{
		this.iconCount = iconCount;
		this.animCenter = animCenter;
		this.depth = depth;
		this.sprite1 = sprite1;
		this.value1 = value1;
		this.sprite2 = sprite2;
		this.value2 = value2;
	}
	
	/// <summary>
	/// Only the first icon's value is replaced.
	/// </summary>
	public void CoinsValueOverride(string coins)
	{
		value1 = coins;
	}
	
	public void CancelAnimation()
	{
		this.iconCount = 0;
	}
}
