/*
 * Drives the main game HUD: it fills labels and fill bars from cData's player and game data, fades
 * the HUD in and scales its top-left group in, shows a timed offer icon, opens and closes the More
 * button's subset of buttons, and sends each button tap to the matching singleton view. Awake
 * finds the rHUD references that every other member uses, so it must run before Start, Initialize
 * and the click handlers. Tick counts stamina and energy down at most once per new whole second.
 * It writes the shared countdowns in GameData, which cHudInfo also reads, and updates an open
 * cHudInfo dialog through UpdateStaminaTimer and UpdateEnergyTimer.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class cHUD : Singleton<cHUD>
{
    /// <summary>
    /// Initialize sets this and nothing in this class clears it, so once it is true the HUD label
    /// writers stay active.
    /// </summary>
    public bool isOpen;

    /// <summary>
    /// Keeps CheckAndShowOffer from showing the icon twice and starting a second timer loop;
    /// OfferExpired resets it.
    /// </summary>
    public bool isOfferShown;

    /// <summary>
    /// Assigned only in CheckAndShowOffer, so UpdateTime and OfferExpired need an offer to have
    /// been shown first.
    /// </summary>
    rOfferIcon rOfferIcon;

    /// <summary>
    /// Handle for the once-a-second UpdateHud loop, kept so OfferExpired can stop it; null when no
    /// loop has been started or after it is stopped.
    /// </summary>
    Coroutine offerTimer;

    Vector3 moreBtnPosition;

    /// <summary>
    /// Reference point for Tick's second count; Tick only uses differences between counts, so this
    /// reference does not change the one-second step.
    /// </summary>
    DateTime epochStart;

    /// <summary>
    /// Second count of the last Tick that did work; because it starts at zero, the first Tick
    /// always passes the throttle.
    /// </summary>
    int prevTime;

    int timestamp;

    public rHUD hudRefs;

    protected cHUD(){}

    public void Awake()
    {
        // Looks up the rHUD by the object name "HUD"; if no such object exists, calling
        // GetComponent on the null result throws.
        hudRefs = GameObject.Find("HUD").GetComponent<rHUD>();
    }

    void Start()
    {
        EnableHud();
        epochStart = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        moreBtnPosition = hudRefs.moreBtn.transform.localPosition;
    }

    public void Initialize () {
        // Coins and diamonds are written here and again by RefreshHudLabels at the end, once
        // isOpen is true.
        hudRefs.coins.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        hudRefs.diamonds.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();

        Singleton<cLocale>.Instance.SetLabelString ("KEY_DOMINION", hudRefs.dominionLbl);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_MARKET", hudRefs.menuBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_RAIDS", hudRefs.attackBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_QUESTS", hudRefs.QuestsBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString ("KEY_MORE", hudRefs.moreBtnLabel);

		hudRefs.playerNameLbl.text = Singleton<cData>.Instance.PlayerData.PlayerName;

		UpdateNewsCountNotification ();
		UpdateGoalsCountNotification ();

		// Passes the longer kHud timings, 1.7 s duration and 1.5 s delay, instead of the defaults.
		AnimateHudPosition (kHud.HUD_POSITION_ANIM_DURATION, kHud.HUD_POSITION_ANIM_DELAY);

        // Cleared before the check, so CheckAndShowOffer's decision depends only on the offer data
        // at this point.
        isOfferShown = false;
        CheckAndShowOffer();

		// Set after setup, so SetName and RefreshHudLabels stay no-ops until setup has finished.
		isOpen = true;
        RefreshHudLabels ();
    }

    public void SetName(string name)
    {
        if (isOpen)
            hudRefs.playerNameLbl.text = name;
    }

    void AnimateHudTransparency ()
    {
        // Starts the panel fully transparent and tweens UIPanel.alpha to
        // kHud.HUD_ALPHA_ANIM_END_VAL (1) over 0.5 s through DOTween.To's getter and setter
        // lambdas.
        UIPanel hudPanel = hudRefs.GetComponent<UIPanel>();
        hudPanel.alpha = 0f;
        DOTween.To(() => hudPanel.alpha, (val) => hudPanel.alpha = val, kHud.HUD_ALPHA_ANIM_END_VAL, 0.5f)
        .Play();
    }

    void AnimateHudPosition (float speed = kHud.HUD_POSITION_ANIM_DURATION_DEFAULT, float delay = kHud.HUD_POSITION_ANIM_DELAY_DEFAULT) {

        // Kills any running tween with this id first, so a repeated call restarts the scale-in and
        // does not stack two tweens.
        DOTween.Kill (kHud.HUD_POSITION_ANIM_NAME);
        // Sets the top-left group's parent to scale 5 on x and y (z 0); the tween then shrinks it
        // to 1 after the delay.
        hudRefs.topLeftItems.parent.localScale = new Vector3 (kHud.HUD_POSITION_ANIM_SCALE, kHud.HUD_POSITION_ANIM_SCALE, 0);

        hudRefs.topLeftItems.parent.DOScale (Vector3.one, speed).SetDelay (delay).SetId(kHud.HUD_POSITION_ANIM_NAME).Play();

    }

	/// <summary>
	/// Shows the offer icon only when no offer is shown yet and both the server offer dictionary
	/// and AvailableOffer are non-null; otherwise it returns without changing anything.
	/// </summary>
	public void CheckAndShowOffer() {

		if(this.isOfferShown || Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict == null || Singleton<cData>.Instance.GameData.OffersData.AvailableOffer == null)
        {
            return;
        }

        this.isOfferShown = true;
		this.hudRefs.offerIcon.SetActive(true);
		rOfferIcon = hudRefs.offerIcon.GetComponent<rOfferIcon>();

        rOfferIcon.titleLbl.text = Singleton<cData>.Instance.GameData.OffersData.AvailableOffer.Name;
		// Starts the loop that refreshes the icon's countdown once a second until OfferExpired
		// stops it.
		offerTimer = StartCoroutine(UpdateHud());
	}

	/// <summary>
	/// Runs UpdateTime at once and then every second; the loop never ends on its own.
	/// </summary>
	IEnumerator UpdateHud () {
		while (true) {
			UpdateTime ();
			yield return new WaitForSeconds(1);
		}
	}

	void UpdateTime () {
        // Blanks the icon's timer while the offers view is open, and shows cOffers' remaining time
        // again once it closes.
        if (Singleton<cOffersView>.Instance.isOpen)
        {
            rOfferIcon.timerLbl.text = string.Empty;
        }
        else
        {
            rOfferIcon.timerLbl.text = Singleton<cOffers>.Instance.GetRemainingTime();
        }
	}

	/// <summary>
	/// Stops the timer loop, hides the icon and nulls both offer fields, so the next
	/// CheckAndShowOffer returns early until new offer data is set.
	/// </summary>
	public void OfferExpired() {
		if (offerTimer != null)
		{
			StopCoroutine(offerTimer);
			offerTimer = null;
		}
		rOfferIcon.gameObject.SetActive(false);
		isOfferShown = false;
        Singleton<cData>.Instance.GameData.OffersData.EnableOfferServerDict = null;
        Singleton<cData>.Instance.GameData.OffersData.AvailableOffer = null;
	}
			
	/// <summary>
	/// Opening turns the subset on before tweening its buttons out. Closing tweens them back first
	/// and turns the subset off only after the tween time, so the buttons stay visible while they
	/// move.
	/// </summary>
	public void MoreBtnClicked()
	{
		if (!hudRefs.moreBtnSubset.activeSelf)
		{
            ToggleMoreBtnSubSet() ;
			AnimateMoreBtnSubsetOn();
		}
		else
		{
			StartCoroutine(AnimateMoreBtnSubsetOff());
		}
	}

	/// <summary>
	/// Flips the subset's active state and refreshes the skill-point badge on each flip: for
	/// example, 3 points shows the badge with "3", and 0 hides it.
	/// </summary>
	public void ToggleMoreBtnSubSet () {
		hudRefs.moreBtnSubset.SetActive (!hudRefs.moreBtnSubset.activeSelf);

        int skillPoints = Singleton<cData>.Instance.PlayerData.SkillPoints;
        ToggleSkillPointsNotification (skillPoints > 0, skillPoints);
    }

    void ToggleSkillPointsNotification(bool isEnabled, int skillpoints)
    {
        hudRefs.statsNotification.SetActive (isEnabled);
		hudRefs.statsNotificationLabel.text = skillpoints.ToString ();
	}

	public void AnimateMoreBtnSubsetOn()
	{
        // Spreads the buttons 80 units apart along x (90, 170, 250, 330) and moves the weChat
        // button 90 units up, each over 0.13 s; the arrow flips to point back.
        TweenPosition.Begin(this.hudRefs.inventoryBtn, 0.13f, new Vector3(90f, 0, 0));
        TweenPosition.Begin(this.hudRefs.vaultBtn, 0.13f, new Vector3(170f, 0, 0));
        TweenPosition.Begin(this.hudRefs.statBtn, 0.13f, new Vector3(250f, 0, 0));
        TweenPosition.Begin(this.hudRefs.settingBtn, 0.13f, new Vector3(330f, 0, 0));
        TweenPosition.Begin(this.hudRefs.weChatBtn, 0.13f, new Vector3(0, 90f, 0));
		hudRefs.moreBtnArrow.flip = UIBasicSprite.Flip.Horizontally;
	}
	
	public IEnumerator AnimateMoreBtnSubsetOff()
	{
        TweenPosition.Begin(this.hudRefs.inventoryBtn, 0.13f, new Vector3(0, 0, 0));
        TweenPosition.Begin(this.hudRefs.settingBtn, 0.13f, new Vector3(0, 0, 0));
        TweenPosition.Begin(this.hudRefs.vaultBtn, 0.13f, new Vector3(0, 0, 0));
        TweenPosition.Begin(this.hudRefs.statBtn, 0.13f, new Vector3(0, 0, 0));
        TweenPosition.Begin(this.hudRefs.weChatBtn, 0.13f, new Vector3(0, 0, 0));
		hudRefs.moreBtnArrow.flip = UIBasicSprite.Flip.Nothing;
		// Waits the same 0.13 s as the tweens before toggling the subset off.
		yield return new WaitForSeconds(0.13f);
		ToggleMoreBtnSubSet();
	}

	public void RefreshHudLabels () {
		if (!isOpen) return;

		hudRefs.coins.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		hudRefs.diamonds.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		hudRefs.honour.text = Singleton<cData>.Instance.PlayerData.HonourPts.ToString();

		hudRefs.level.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
		// The fill is progress within the current level: a level start of 100, next level at 300
		// and experience of 150 give 50/200 = 0.25.
		float maxExp = Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel; 
		float currExp = Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel; 
		hudRefs.levelFillBar.fillAmount = (currExp/maxExp);

		hudRefs.reputation.text = GenericHelper.GetUserReputationGrade();
        // Reputation as a share of its cap, for example 250 of 500 gives a fill of 0.5.
        hudRefs.reputationFillBar.fillAmount = (float)Singleton<cData>.Instance.PlayerData.Reputation / Singleton<cData>.Instance.PlayerData.ReputationCap;

		hudRefs.energy.text = Singleton<cData>.Instance.PlayerData.Energy.ToString();
        hudRefs.energyFillBar.fillAmount = (float)Singleton<cData>.Instance.PlayerData.Energy / Singleton<cData>.Instance.PlayerData.EnergyCap;

		hudRefs.stamina.text = Singleton<cData>.Instance.PlayerData.Stamina.ToString();
        hudRefs.staminaFillBar.fillAmount = (float)Singleton<cData>.Instance.PlayerData.Stamina / Singleton<cData>.Instance.PlayerData.StaminaCap;
	}

	/// <summary>
	/// Refreshes the text of the five counters only; unlike RefreshHudLabels, it leaves the fill
	/// bars, level and reputation as they are and does not check isOpen.
	/// </summary>
	public void PolarUpdates () {
        hudRefs.coins.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        hudRefs.diamonds.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
        hudRefs.honour.text = Singleton<cData>.Instance.PlayerData.HonourPts.ToString();
        hudRefs.energy.text = Singleton<cData>.Instance.PlayerData.Energy.ToString();
        hudRefs.stamina.text = Singleton<cData>.Instance.PlayerData.Stamina.ToString();
    }

    /// <summary>
    /// Does work at most once per new whole second; calls within the same second return early. Each
    /// call that passes takes one second off each running countdown, however long the gap since the
    /// last pass.
    /// </summary>
    public void Tick()
    {
        timestamp = (int)(DateTime.UtcNow - epochStart).TotalSeconds;
        if (timestamp - prevTime < 1)
        {
            return;
        }

        mGameData gameData = Singleton<cData>.Instance.GameData;
        mPlayer playerData = Singleton<cData>.Instance.PlayerData;
        cHudInfo hudInfo = Singleton<cHudInfo>.Instance;
        cRaids raid = Singleton<cRaids>.Instance;

        prevTime = timestamp;

        // A countdown of 0 means no regeneration is pending, so this block is skipped.
        if (gameData.NextStaminaSec > 0)
        {
            gameData.NextStaminaSec--;

            if (hudInfo.isOpen)
                hudInfo.UpdateStaminaTimer(GenericHelper.getTimerStringValue(gameData.NextStaminaSec)); 

            // When the countdown reaches 0, stamina gains one point and the bar is redrawn; the
            // countdown restarts at StaminaRegen only while stamina is still below cap. For
            // example, stamina 4 of cap 5 becomes 5, the countdown stays 0 and regeneration stops.
            if (gameData.NextStaminaSec <= 0)
            {
                playerData.Stamina++;
                hudRefs.stamina.text = playerData.Stamina.ToString ();
                hudRefs.staminaFillBar.fillAmount = (float)playerData.Stamina/(float)playerData.StaminaCap;
                if (playerData.Stamina < playerData.StaminaCap)
                {
                    gameData.NextStaminaSec = gameData.StaminaRegen;
                }
            }
            // The raid view is refreshed on each stamina tick, and only while a stamina countdown
            // is running.
            if (raid.isOpen)
                raid.UpdateHud();
        }

        // Energy follows the same rule as stamina: its countdown restarts at EnergyRegen only
        // while energy is below EnergyCap.
        if (gameData.NextEnergySec > 0)
        {
            gameData.NextEnergySec--;

            if (hudInfo.isOpen)
                hudInfo.UpdateEnergyTimer(GenericHelper.getTimerStringValue (gameData.NextEnergySec));

            if (gameData.NextEnergySec <= 0)
            {
                playerData.Energy++;
                hudRefs.energy.text = playerData.Energy.ToString ();
                hudRefs.energyFillBar.fillAmount = (float)playerData.Energy / (float)playerData.EnergyCap;

                if (playerData.Energy < playerData.EnergyCap)
                {
                    gameData.NextEnergySec = gameData.EnergyRegen;
                }
            }

        }
    }

    public void CoinsClicked() {
		Singleton<cPremiumMarketView>.Instance.Open (cPremiumMarketView.Tab.Gold);
	}

    public void DiamondsClicked() {
		Singleton<cPremiumMarketView>.Instance.Open (cPremiumMarketView.Tab.Gems);
	}

    /// <summary>
    /// Each stat tap opens cHudInfo with its type; cHudInfo reuses the dialog if one is already
    /// open.
    /// </summary>
    public void LevelClicked() {
		Singleton<cHudInfo>.Instance.Open (cHudInfo.DialogType.level);
	}

	public void EnergyClicked() {
		Singleton<cHudInfo>.Instance.Open (cHudInfo.DialogType.energy);
	}

	public void ReputationClicked() {
		Singleton<cHudInfo>.Instance.Open (cHudInfo.DialogType.reputation);
	}

	public void StaminaClicked() {
		Singleton<cHudInfo>.Instance.Open (cHudInfo.DialogType.stamina);
	}

    public void InboxClicked() {
		Singleton<cInbox>.Instance.OpenView ();
	}

    public void UpdateNewsCountNotification()
    {
		// The badge count is the sum of unread messages, news and system news, for example 2 + 0 +
		// 1 shows 3.
		int newsCountTotal = Singleton<cInbox>.Instance.GetMessageUnreadCount()
			+ Singleton<cInbox>.Instance.GetNewsUnreadCount()
			+ Singleton<cInbox>.Instance.GetSystemNewsUnreadCount();

        if (newsCountTotal == 0)
        {
            // Both badge objects are toggled only when the newsNotification reference is set.
            if(hudRefs.newsNotification != null)
            {
                hudRefs.newsNotification.gameObject.SetActive(false);
                hudRefs.newsNotificationCount.gameObject.SetActive(false);
            }
        }
        else
        {
            if (hudRefs.newsNotification != null)
            {
                hudRefs.newsNotification.gameObject.SetActive(true);
                hudRefs.newsNotificationCount.gameObject.SetActive(true);
				hudRefs.newsNotificationCount.text = newsCountTotal.ToString ();
            }
        }
    }

	public void UpdateGoalsCountNotification () {
		int countGoals = Singleton<cGoals>.Instance.countOfNewGoals;

		// Any positive count of new goals shows the badge with that number; zero or less hides it.
		if (countGoals > 0) {
			hudRefs.goalsNotification.gameObject.SetActive (true);
			hudRefs.goalsNotificationCount.gameObject.SetActive (true);
			hudRefs.goalsNotificationCount.text = countGoals.ToString ();
		} else {
			hudRefs.goalsNotification.gameObject.SetActive (false);
			hudRefs.goalsNotificationCount.gameObject.SetActive (false);
		}
	}

    public void QuestClicked() {
		// This tap only schedules local notifications through cLocalNotification; it opens no
		// view.
		Singleton<cLocalNotification>.Instance.ScheduleNotifications();
	}

	public void LeaderboardClicked() {
		Singleton<cHallOfLegends>.Instance.Open ();
	}

	public void JobsClicked()
	{
        // The tutorial hook runs first, and the continent view then opens in every case.
        if (Singleton<cTutorial>.Instance.IsTutorialMode())
        { 
            Singleton<cTutorial>.Instance.QuestSelected ();
        }
		Singleton<cContinent> .Instance.Open();
	}
	
	public void RaidsClicked()
	{
        // The tutorial hook runs before the checks, so it fires even when a dialog blocks the
        // raid.
        if (Singleton<cTutorial>.Instance.IsTutorialMode())
        { 
            Singleton<cTutorial>.Instance.AttackSelected();
        }

        // MinimumRaidRep is a percent of the reputation cap, truncated to int: 20 with a cap of
        // 500 gives 100, so a reputation of 99 shows the low-rep dialog.
        float lowRaidRepIndex = Singleton<cData>.Instance.GameData.MinimumRaidRep/100f;
        int minRepLevel=(int)(lowRaidRepIndex * Singleton<cData>.Instance.PlayerData.ReputationCap);
        if (Singleton<cData>.Instance.PlayerData.Reputation < minRepLevel)
        {
            Singleton<cLowRepDialog>.Instance.showLowRepDialog();
        }
        else if (Singleton<cData>.Instance.PlayerData.ArmyCount < 1)
        {
            string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
            string text = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_ARMY");
            // The checks run in order (reputation, then army, then leader), and only the first one
            // that fails shows its dialog; this dialog's Ok callback opens the army market.
            Singleton<cCommonDialog>.Instance.ShowText(title, text,cCommonDialog.dialogButtonType.Ok, OpenArmyMarket);
        }
        else if (Singleton<cData>.Instance.PlayerData.Leader==null)
        {
            string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
            string text = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_CHAMP");
            // Here the Ok callback opens the Altar of Heroes instead.
            Singleton<cCommonDialog>.Instance.ShowText(title, text,cCommonDialog.dialogButtonType.Ok, OpenAlarOfHeroes);
        }
        else
        {
            Singleton<cRaids>.Instance.Open();
        }

	}

    void OpenArmyMarket()
    {
        Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
    }

    void OpenAlarOfHeroes()
    {
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false);
    }
	
	public void OfferClicked() {
        Singleton<cOffersView>.Instance.Open ();
	}

	public void VaultClicked() {
		Singleton<cVault>.Instance.Open ();
	}

    public void SettingsClicked() {
        Singleton<cSettings>.Instance.OpenSettingsView(true);
    }

    public void inventoryClicked() {
        Singleton<cInventory>.Instance.Open();
    }

    public void giftClicked()
    {
        // Hides the HUD before opening the gift shop.
        DisableHud();
        Singleton<cGifts>.Instance.OpenGiftShop();
    }

    public void EnableHud(bool enableChat = false)
    {
        // Activates the container, then restarts the fade from alpha 0 on each call.
        NGUITools.SetActive(hudRefs.hudContainer, true);
        AnimateHudTransparency ();
    }

    public void DisableHud(bool disableChat = false)
    {
        // The chat window is hidden only when asked; the parameter defaults to false.
        if (disableChat)
        {
            Singleton<cChat>.Instance.HideMainChatWindow();
        }

		// If the More subset is open, its closing animation is started before the container is
		// hidden.
		if (hudRefs.moreBtnSubset.activeSelf)
		{
			StartCoroutine(AnimateMoreBtnSubsetOff());
		}
        NGUITools.SetActive(hudRefs.hudContainer, false);
    }

    public void StatClicked()
    {
        Singleton<cPlayerStats>.Instance.Open();
    }

    public void AllianceEmbassyClicked()
    {
        Singleton<cAllianceCommingSoon>.Instance.Open();
    }
}
