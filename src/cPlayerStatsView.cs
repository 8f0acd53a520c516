/*
 * Builds and runs the player stats menu. loadPlayerStatsMenu instantiates the prefab, stores its
 * reference components in an mPlayerStatsView, and fills the currency, title and hero-tab text.
 * The two Open*Tab methods swap which dialog is active and fill its labels from cData.PlayerData,
 * adding the pending skill amounts that cPlayerStats holds. Every other member reaches the UI
 * through the three reference properties, which read viewData, so they only work between
 * loadPlayerStatsMenu and Close. The allocate button's pulse is a single DOTween tween found by a
 * fixed id: EnableAllocationButton starts it and DisableAllocationButton kills it.
 */
using UnityEngine;
using DG.Tweening;

public class cPlayerStatsView : Singleton<cPlayerStatsView>
{
    /// <summary>
    /// Id given to the looping pulse tween, so DisableAllocationButton can kill it by id without
    /// keeping a reference to the tween.
    /// </summary>
    private const string SCALE_BUTTON_ANIM = "SCALE_BUTTON_ANIM";
    /// <summary>
    /// Holds the three reference components of the open menu; it is null before the first load and
    /// after Close.
    /// </summary>
    mPlayerStatsView viewData;
    protected cPlayerStatsView(){}

    #region Load and Close View
    /// <summary>
    /// Creates a new view model on every load, so references from an earlier menu are not reused.
    /// </summary>
    public void loadPlayerStatsMenu()
    {
        viewData = new mPlayerStatsView();
        GameObject tempMenu = Instantiate(Resources.Load("PlayerStatsMenu")) as GameObject;
        // Registers the menu on the view stack and passes cPlayerStats.CloseClicked as its close
        // handler.
        Singleton<cViewStack>.Instance.PushView(tempMenu,
                                                     Singleton<cPlayerStats>.Instance.CloseClicked);
        // Parents the menu under the HUD camera, then resets its local position and scale so it
        // sits at the camera's origin at unit scale, whatever transform the resource carried.
        tempMenu.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        tempMenu.transform.localPosition = Vector3.zero;
        tempMenu.transform.localScale = Vector3.one;
        // Must run before the next two lines, because they reach the dialogs through
        // PlayerStatsReference, which this assignment fills.
        this.menuReferenceFile = tempMenu.GetComponent<rPlayerStats>();
        this.SkillsReferenceFile = viewData.PlayerStatsReference.SkillsDialog.GetComponent<rPlayerStatsSkillsDialog>();
        this.HeroReferenceFile = viewData.PlayerStatsReference.StatsDialog.GetComponent<rplayerStatsHeroesDialog>();
        // Only currency, captions and the attack/defense scores are filled here; the per-tab
        // values wait for OpenPlayerSkillsTab or OpenPlayerHeroesTab.
        this.Init();
        LocalizeTitle();
        LocalizeHeroesTab();
        UpdateAttackDefenseScore();
    }

    /// <summary>
    /// playerStatsData is read only for SkillPointsChanged. When it is false the allocate button is
    /// disabled and its pulse stopped; when it is true the button keeps its current state.
    /// </summary>
    public void OpenPlayerSkillsTab(mPlayerStatsData playerStatsData)
    {
        NGUITools.SetActive(this.menuReferenceFile.StatsDialog, false);
        NGUITools.SetActive(this.menuReferenceFile.SkillsDialog, true);
        ToggleSkillsTab(true);
        ToggleStatsTab(false);
        DisableAllocationButton(playerStatsData.SkillPointsChanged);
        PopulateLabelsSkillsDialog();
        LocalizeSkillsTab();
    }
    
    /// <summary>
    /// Same as OpenPlayerSkillsTab but for the hero tab; it does not touch the allocate button or
    /// its pulse.
    /// </summary>
    public void OpenPlayerHeroesTab()
    {
        NGUITools.SetActive(this.menuReferenceFile.SkillsDialog, false);
        NGUITools.SetActive(this.menuReferenceFile.StatsDialog, true);
        ToggleStatsTab(true);
        ToggleSkillsTab(false);
        PopulateLabelsHeroDialog();
    }

    /// <summary>
    /// The On and Off objects always get opposite states, so exactly one of the pair is active.
    /// </summary>
    public void ToggleStatsTab(bool isOn)
    {
        NGUITools.SetActive(this.menuReferenceFile.StatTabButtonOn, isOn);
        NGUITools.SetActive(this.menuReferenceFile.StatTabButtonOff, !isOn);
    }

    public void ToggleSkillsTab(bool isOn)
    {
        NGUITools.SetActive(this.menuReferenceFile.SkillTabOn, isOn);
        NGUITools.SetActive(this.menuReferenceFile.SkillTabOff, !isOn);
    }

    /// <summary>
    /// Sets only isEnabled; no button tint state is changed here.
    /// </summary>
    public void ToggleReallocateButton(bool isEnabled)
    {
        this.menuReferenceFile.Button_ReallocateSkillPoints.isEnabled = isEnabled;
    }

    /// <summary>
    /// Re-reads Gold and Gems and recomputes every skills label; the hero-tab labels are not
    /// refreshed.
    /// </summary>
    public void Reset()
    {
        this.Init();
        this.PopulateLabelsSkillsDialog();
    }

    /// <summary>
    /// Destroys the instantiated menu root and drops viewData. Any later call that goes through a
    /// reference property then dereferences null.
    /// </summary>
    public void Close()
    {
        Destroy(this.menuReferenceFile.gameObject);
        viewData = null;
    }


    #endregion
    #region Populate Labels

    /// <summary>
    /// Also called from Reset, so the currency labels are refreshed on every reset.
    /// </summary>
    public void Init()
    {
        menuReferenceFile.Label_Coins.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        menuReferenceFile.Label_Diamonds.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
    }

    private void PopulateLabelsHeroDialog()
    {
        menuReferenceFile.Label_Hero_HP.text = Singleton<cData>.Instance.PlayerData.Health.ToString();
        menuReferenceFile.Label_Hero_HONOR.text = Singleton<cData>.Instance.PlayerData.HonourPts.ToString();
        menuReferenceFile.Label_Hero_REP.text = Singleton<cData>.Instance.PlayerData.Reputation.ToString();
        menuReferenceFile.Label_Hero_RaidsWon.text = Singleton<cData>.Instance.PlayerData.FightsWon.ToString();
        menuReferenceFile.Label_Hero_RaidsLost.text = Singleton<cData>.Instance.PlayerData.FightsLost.ToString();
    }

    /// <summary>
    /// Each shown skill value is the stored PlayerData value plus the pending amount from
    /// cPlayerStats.
    /// </summary>
    private void PopulateLabelsSkillsDialog()
    {
        setAddAttackLabel(Singleton<cData>.Instance.PlayerData.SkillAttack + Singleton<cPlayerStats>.Instance.getAddedAttack());
        setAddDefenseLabel(Singleton<cData>.Instance.PlayerData.SkillDefense + Singleton<cPlayerStats>.Instance.getAddedDefense());
        setAddEnergyLabel(Singleton<cData>.Instance.PlayerData.SkillEnergy + Singleton<cPlayerStats>.Instance.getAddedEnergy());
        setAddStaminaLabel(Singleton<cData>.Instance.PlayerData.SkillStamina + Singleton<cPlayerStats>.Instance.getAddedStamina());
        // The totals add the pending stamina or energy to the current cap. For example, StaminaCap
        // 20 with 3 added gives a label of 23.
        this.setTotalStaminaLabel(Singleton<cData>.Instance.PlayerData.StaminaCap + Singleton<cPlayerStats>.Instance.getAddedStamina());
        this.setTotalEnergyLabel(Singleton<cData>.Instance.PlayerData.EnergyCap + Singleton<cPlayerStats>.Instance.getAddedEnergy());
        // Through setSkillPointsToSpendLabel this also shows or hides the skill points tag.
        this.setSkillPointsToSpendLabel(Singleton<cPlayerStats>.Instance.getTotalSkillPoints());
        // The bonus is the combined skill times ArmyCount. For example, SkillAttack 5 plus 2
        // added, with ArmyCount 10, gives 70.
        this.setAttackSkillBonusLabel((Singleton<cData>.Instance.PlayerData.SkillAttack + Singleton<cPlayerStats>.Instance.getAddedAttack()) * Singleton<cData>.Instance.PlayerData.ArmyCount);
        this.setDefenseSkillBonusLabel((Singleton<cData>.Instance.PlayerData.SkillDefense + Singleton<cPlayerStats>.Instance.getAddedDefense()) * Singleton<cData>.Instance.PlayerData.ArmyCount);
        this.menuReferenceFile.Label_ReallocateSkillPoints.text = Singleton<cData>.Instance.GameData.SkillResetCost.ToString();

        // SkillCost_2 shows the plain number StaminaSkillUnit; its neighbours SkillCost_1 and
        // SkillCost_3 get localized text in LocalizeSkillsTab.
        this.SkillsReferenceFile.SkillCost_2.text = Singleton<cData>.Instance.GameData.StaminaSkillUnit.ToString();
    }

    public void EnableAllocationButton()
    {
        // This guard stops repeated calls from stacking extra endless tweens on the same
        // transform.
        if (!viewData.SkillsDialogReference.allocateSkillsBtn.isEnabled)
        {
            viewData.SkillsDialogReference.allocateSkillsBtn.isEnabled = true;
            // Scales x and y to 1.05 over 0.6 s and back again, forever (-1 loops, Yoyo); z stays
            // at 1.
            viewData.SkillsDialogReference.allocateSkillsBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1.0f), 0.6f).SetLoops(-1, LoopType.Yoyo).SetId(SCALE_BUTTON_ANIM).Play();
        }
    }

    public void DisableAllocationButton(bool SkillPointsChanged)
    {
        // Acts only when no skill points are pending. When SkillPointsChanged is true, both the
        // button and its pulse are left as they are.
        if (!SkillPointsChanged)
        {
            // The tween is killed without completing, which can leave the button mid-pulse, so the
            // scale is then set back to one.
            DOTween.Kill(SCALE_BUTTON_ANIM, false);
            viewData.SkillsDialogReference.allocateSkillsBtn.transform.localScale = Vector3.one;
            viewData.SkillsDialogReference.allocateSkillsBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// A total of zero or less hides the tag image. The text is only rewritten while the tag is
    /// shown, so while hidden it keeps the last positive number.
    /// </summary>
    public void updatePlayerSkillPointsTag(int totalSkillPoints)
    {
        if (totalSkillPoints > 0)
        {
            NGUITools.SetActive(this.menuReferenceFile.SkillPointsTagImage.gameObject, true);
            this.menuReferenceFile.SkillPointsTagText.text = totalSkillPoints.ToString();
        }
        else
        {
            NGUITools.SetActive(this.menuReferenceFile.SkillPointsTagImage.gameObject, false);
        }
    }

    /// <summary>
    /// Updates both the label and the tag, so callers need only this method for the points count.
    /// </summary>
    public void setSkillPointsToSpendLabel(int points)
    {
        this.menuReferenceFile.Label_Skills_TotalSkillPoints.text = points.ToString();
        updatePlayerSkillPointsTag(points);
    }

    public void setAddEnergyLabel(int energyPoints)
    {        
        this.menuReferenceFile.Label_Skills_Add_Energy.text = energyPoints.ToString();
    }

    public void setAddAttackLabel(int attackPoints)
    {
        this.menuReferenceFile.Label_Skills_Add_Attack.text = attackPoints.ToString();
    }

    public void setAddStaminaLabel(int staminaPoints)
    {        
        this.menuReferenceFile.Label_Skills_Add_Stamina.text = staminaPoints.ToString();
    }

    public void setAddDefenseLabel(int defensePoints)
    {        
        this.menuReferenceFile.Label_Skills_Add_Defence.text = defensePoints.ToString();
    }

    public void setTotalStaminaLabel(int playerStaminaCap)
    {        
        this.menuReferenceFile.Label_Skills_TotalStamina.text = playerStaminaCap.ToString();
    }

    public void setTotalEnergyLabel(int playerEnergyCap)
    {        
        this.menuReferenceFile.Label_Skills_TotalEnergy.text = playerEnergyCap.ToString();
    }

    /// <summary>
    /// Takes a float, so the product from PopulateLabelsSkillsDialog is formatted by float
    /// ToString; a whole value such as 70 prints as "70".
    /// </summary>
    public void setAttackSkillBonusLabel(float bonus)
    {
        this.menuReferenceFile.Label_Skills_TotalAttack.text = bonus.ToString();
    }

    public void setDefenseSkillBonusLabel(float bonus)
    {        
        this.menuReferenceFile.Label_Skills_TotalDefence.text = bonus.ToString();
    }
    #endregion

    #region Button Enabling Logic

    /// <summary>
    /// Enabled buttons get the Hover tint and disabled ones the Disabled tint before isEnabled is
    /// set.
    /// </summary>
    public void SetEnabledEnergyButton(bool isEnabledBool)
    {
        if (!isEnabledBool)
        {
            menuReferenceFile.Button_AddEnergy.SetState(UIButtonColor.State.Disabled, isEnabledBool);
        }
        else
        {
            menuReferenceFile.Button_AddEnergy.SetState(UIButtonColor.State.Hover, isEnabledBool);
        }
        this.menuReferenceFile.Button_AddEnergy.isEnabled = isEnabledBool;
    }

    public void SetEnabledAttackButton(bool isEnabledBool)
    {
        if (!isEnabledBool)
        {
            menuReferenceFile.Button_AddAttack.SetState(UIButtonColor.State.Disabled, isEnabledBool);
        }
        else
        {
            menuReferenceFile.Button_AddAttack.SetState(UIButtonColor.State.Hover, isEnabledBool);
        }
        this.menuReferenceFile.Button_AddAttack.isEnabled = isEnabledBool;
    }

    /// <summary>
    /// Unlike the energy and attack setters, only the disabled tint is applied here; enabling just
    /// sets isEnabled.
    /// </summary>
    public void SetEnabledStaminaButton(bool isEnabledBool)
    {
        if (!isEnabledBool)
        {
            menuReferenceFile.Button_AddStamina.SetState(UIButtonColor.State.Disabled, isEnabledBool);
        }
        this.menuReferenceFile.Button_AddStamina.isEnabled = isEnabledBool;
    }

    public void SetEnabledDefenseButton(bool isEnabledBool)
    {
        if (!isEnabledBool)
        {
            menuReferenceFile.Button_AddDefense.SetState(UIButtonColor.State.Disabled, isEnabledBool);
        }
        this.menuReferenceFile.Button_AddDefense.isEnabled = isEnabledBool;
    }

    #endregion

    #region Animation

    /// <summary>
    /// Gender -1 returns at once. Any other value that is neither MALE nor FEMALE falls through
    /// both branches. Neither branch deactivates the other gender's object.
    /// </summary>
    public void AnimateCharacter()
    {
        if (Singleton<cData>.Instance.PlayerData.Gender == -1)
        {
            return;
        }
        if (Singleton<cData>.Instance.PlayerData.Gender == (int)PlayerGender.MALE)
        {
            NGUITools.SetActive(HeroReferenceFile.MaleAnim, true);
            UISpriteAnimation anim = HeroReferenceFile.MaleAnim.GetComponent<UISpriteAnimation>();
            // The frame rate is the view model's constant, 5 fps, and loop keeps the animation
            // cycling.
            anim.framesPerSecond = viewData.animationFrameRateConst;
            anim.loop = true;
        }
        else if (Singleton<cData>.Instance.PlayerData.Gender == (int)PlayerGender.FEMALE)
        {
            NGUITools.SetActive(HeroReferenceFile.FemaleAnim, true);
            UISpriteAnimation anim = HeroReferenceFile.FemaleAnim.GetComponent<UISpriteAnimation>();
            anim.framesPerSecond = viewData.animationFrameRateConst;
            anim.loop = true;
        }
    }

    #endregion
    #region Heros - Label Updates and Localizaton

    /// <summary>
    /// Called once on load; callers must call it again for new scores to appear.
    /// </summary>
    public void UpdateAttackDefenseScore()
    {
        menuReferenceFile.Label_Hero_ATK.text = Singleton<cData>.Instance.PlayerData.AttackScore.ToString();
        menuReferenceFile.Label_Hero_DEF.text = Singleton<cData>.Instance.PlayerData.DefenseScore.ToString();
        menuReferenceFile.Label_BASEDEF.text = Singleton<cData>.Instance.PlayerData.BaseDefense.ToString();
    }

    /// <summary>
    /// The slot order (left guardian, left hand, leader, right hand, right guardian) matches
    /// indexes 0 to 4 sent by ePlayerStatsClick.
    /// </summary>
    public void LoadChampions()
    {
        LoadAndDisplayChampion(Singleton<cData>.Instance.PlayerData.LeftGuardian, menuReferenceFile.Texture_LeftGuard1);
        LoadAndDisplayChampion(Singleton<cData>.Instance.PlayerData.LeftHand, menuReferenceFile.Texture_LeftGuard2);
        LoadAndDisplayChampion(Singleton<cData>.Instance.PlayerData.Leader, menuReferenceFile.Texture_Leader);
        LoadAndDisplayChampion(Singleton<cData>.Instance.PlayerData.RightHand, menuReferenceFile.Texture_RightGuard1);
        LoadAndDisplayChampion(Singleton<cData>.Instance.PlayerData.RightGuardian, menuReferenceFile.Texture_RightGuard2);        
    }

    /// <summary>
    /// Returns true when the champion texture is shown. If the card or its evolution texture is
    /// null, the slot's object is deactivated and false is returned.
    /// </summary>
    private bool LoadAndDisplayChampion(mHero championCard, UITexture champView)
    {        
        if (championCard != null)
        {
            Vector4 offsets = championCard.GetImageOffsetsAccToEvolution();
            Texture image = championCard.GetImageNameAccToEvolution();
            
            if (image != null)
            {
                // Offset components 0 and 1 are the x and y shifts; both are used for the mask and
                // for moving the slot.
                int offsetX = GenericHelper.IntValue(offsets[0]);
                int offsetY = GenericHelper.IntValue(offsets[1]);

                champView.mainTexture = image;
                GenericHelper.MaskTexture(champView, menuReferenceFile.mask, new Vector2(offsetX, offsetY), menuReferenceFile.maskShader);
                // Moves the slot against the image offset by -0.358 per x unit and -0.42 per y
                // unit. For example, offset (10, 20) moves it by (-3.58, -8.4).
                champView.transform.localPosition = new Vector3(champView.transform.localPosition.x + (offsetX * -0.358f), champView.transform.localPosition.y + (offsetY * -0.42f), champView.transform.position.z);

                return true;
            }
        }
        NGUITools.SetActive(champView.gameObject, false);

        return false;
    }

    /// <summary>
    /// Fills the menu title and both tab captions through cLocale.
    /// </summary>
    public void LocalizeTitle()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_MY_STATS", menuReferenceFile.Label_Title);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SKILLS", menuReferenceFile.LOC_SkillTab_Title);
        Singleton<cLocale>.Instance.SetLabelString("KEY_STATS", menuReferenceFile.Loc_HeroTab_Title);
    }

    public void LocalizeHeroesTab()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_HEALTH", menuReferenceFile.LOC_HP);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", menuReferenceFile.LOC_ATK);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", menuReferenceFile.LOC_DEF);
        Singleton<cLocale>.Instance.SetLabelString("KEY_BASE_DEFENSE", menuReferenceFile.LOC_BASEDEF);
        Singleton<cLocale>.Instance.SetLabelString("KEY_FIGHTS_WON_COLON", menuReferenceFile.LOC_RaidsWon);
        Singleton<cLocale>.Instance.SetLabelString("KEY_FIGHTS_LOST_COLON", menuReferenceFile.LOC_RaidsLost);
        Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONS", menuReferenceFile.LOC_Heroes);
        Singleton<cLocale>.Instance.SetLabelString("KEY_HEROES", this.menuReferenceFile.LOC_ViewHeroes);
        Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR_POINTS", this.menuReferenceFile.LOC_HON);
        Singleton<cLocale>.Instance.SetLabelString("KEY_REPUTATION", this.menuReferenceFile.LOC_REP);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ARMY_BONUS_PERCENT", this.menuReferenceFile.LOC_REP3);
    }

    #endregion
    #region Skills - Label Updates and Localization

    /// <summary>
    /// Runs on every skills tab open, so these captions are rewritten each time.
    /// </summary>
    public void LocalizeSkillsTab()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", this.SkillsReferenceFile.Attack_Skills);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SKILLS", this.SkillsReferenceFile.SkillsTitle);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", this.SkillsReferenceFile.Defense_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ENERGY", this.SkillsReferenceFile.Energy_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_STAMINA", this.SkillsReferenceFile.Stamina_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK_BONUS", this.SkillsReferenceFile.Total_Attack_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE_BONUS", this.SkillsReferenceFile.Total_Defense_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TOTAL_ENERGY", this.SkillsReferenceFile.Total_Energy_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TOTAL_STAMINA", this.SkillsReferenceFile.Total_Stamina_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_COSTS", this.SkillsReferenceFile.SkillCost_1);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SKILL_POINTS", this.SkillsReferenceFile.SkillCost_3);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ALLOCATE", this.SkillsReferenceFile.Done_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_REALLOCATE_SKILL_POINTS", this.SkillsReferenceFile.Reallocate_Skills);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SKILL_POINTS_AVAILABLE", this.SkillsReferenceFile.SkillPointsAvailable_Skills);

    }

    #endregion

    #region Getters and Setters

    /// <summary>
    /// Forwards to viewData, so both get and set dereference it and need a loaded menu.
    /// </summary>
    public rPlayerStats menuReferenceFile
    {
        get
        {
            return viewData.PlayerStatsReference;
        }
        set
        {
            viewData.PlayerStatsReference = value;
        }
    }

    /// <summary>
    /// Filled during load from the StatsDialog object of the root reference file.
    /// </summary>
    public rplayerStatsHeroesDialog HeroReferenceFile
    {
        get
        {
            return viewData.StatsDialogReference;
        }
        set
        {
            viewData.StatsDialogReference = value;
        }
    }

    /// <summary>
    /// Filled during load from the SkillsDialog object; the allocate button and its pulse are
    /// reached through it.
    /// </summary>
    public rPlayerStatsSkillsDialog SkillsReferenceFile
    {
        get
        {
            return viewData.SkillsDialogReference;
        }
        set
        {
            viewData.SkillsDialogReference = value;
        }
    }

    #endregion    
}
