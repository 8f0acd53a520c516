/*
 * Builds and runs the view that shows another player's profile while spying. Open instantiates the
 * SpyHUD prefab, registers it on the view stack with BackClicked as its back action, parents it to
 * the HUD camera, fills its labels from SpyUserData and then plays a scale-in tween. The view's
 * component and the isOpen flag are shared between Open and Close. Button handlers, reached
 * through eSpyHUD, open other screens, return to the base or start a battle against the shown
 * username.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/*
 *  Control the data and Handle + control user interaction with the SpyHUD
 * */

public class cSpyHUD : Singleton<cSpyHUD>
{
    /// <summary>
    /// Component on the open SpyHUD instance. Open sets it and Close destroys and clears it, so it
    /// is null whenever the HUD is closed; every label and button step reads it.
    /// </summary>
    private rSpyHUD spyHUDRef;
    /// <summary>
    /// True from Open until Close; only these two methods change it here.
    /// </summary>
    public bool isOpen = false;

    protected cSpyHUD()
    {
    }

    public void Open(System.Type uiState, bool attackBtnEnabled = true)
    {
        Singleton<cAudio>.Instance.PlayBgmRaid();
        isOpen = true;
        GameObject spyHUDPrefab = Instantiate(Resources.Load("SpyHUD")) as GameObject;
        Singleton<cViewStack>.Instance.PushView(spyHUDPrefab, BackClicked);
        // Parenting under the HUD camera and then resetting local position and scale puts the HUD
        // at the camera's origin at unit size, whatever transform the prefab carried.
        spyHUDPrefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        spyHUDPrefab.transform.localPosition = Vector3.zero;
        spyHUDPrefab.transform.localScale = Vector3.one;
        // Init and ToggleSpyHUD both read spyHUDRef, so it must be assigned before they run.
        spyHUDRef = spyHUDPrefab.GetComponent<rSpyHUD>();
        Init();
        Singleton<SNSLoader>.Instance.Hide();
        // Runs after Init on the filled-in view; it only ever disables the attack button, never
        // re-enables it.
        ToggleSpyHUD(uiState);

        if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
            Singleton<cTutorialView>.Instance.SetSpyHudDisable(spyHUDRef);
            Singleton<cTutorial>.Instance.EnemyIsoLoaded();
        }
        // The tween targets the holder child, not the root, so the root keeps the unit scale set
        // above.
        this.AnimateSpyHudPosition(spyHUDRef.holder, .8f, 0);

        Singleton<cGoalsUpdate>.Instance.Update_GOAL_SPY();
    }

    private void AnimateSpyHudPosition(GameObject spyHudPrefab, float speed = .8f, float delay = 0)
    {
        // The coroutine runs on this singleton, so the animation starts on a later frame, not
        // inside Open.
        StartCoroutine(DoItLater(spyHudPrefab));
    }

    public IEnumerator DoItLater(GameObject spyHudPrefab)
    {
        // For 0.05 seconds the holder keeps the scale it was instantiated with.
        yield return new WaitForSeconds(0.05f);
        // X and Y at 5 with Z at 0 start the holder five times too large and flat; DOScale then
        // eases every axis to 1 over one second, so X goes from 5 to 1 while Z goes from 0 to 1.
        spyHudPrefab.transform.localScale = new Vector3(5f, 5f, 0f);
        // The id lets DOTween calls that take an id find or kill this tween.
        spyHudPrefab.transform.DOScale(Vector3.one, 1f).SetDelay(0).SetId("HUD_POSITION_ANIM");
    }

    private void ToggleSpyHUD(System.Type uiState)
    {
        // Compares against the runtime types of the chat and Hall of Legends singletons; the
        // attack button is disabled when the view was opened from either, and any other type
        // leaves it as the prefab set it.
        if (uiState == Singleton<cChat>.Instance.GetType())
        {
            spyHUDRef.attackBtn.isEnabled = false;
        }
        else if (uiState == Singleton<cHallOfLegends>.Instance.GetType())
        {
            spyHUDRef.attackBtn.isEnabled = false;
        }
    }

    public void Close()
    {
        Singleton<cIsoUI>.Instance.ObjectUnselected();
        isOpen = false;
        // Unity's object check also skips a view that was already destroyed, so Close can run when
        // nothing is open.
        if (spyHUDRef)
            Destroy(spyHUDRef.gameObject);
        spyHUDRef = null;
        GenericHelper.FreeMemory();
    }

    private void Init()
    {
        // In tutorial mode only the opponent name comes from the tutorial's localized dictionary,
        // keyed by user language; every other field still comes from SpyUserData.
        if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
            spyHUDRef.username.text = GenericHelper.GetStringFromDictionary(Singleton<cTutorial>.Instance.opponentLocalizedNameDict, Singleton<cLocale>.Instance.userLanguage);
        }
        else {
            spyHUDRef.username.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i31").ToString();
        }

        // Each value label is the spied user's entry under the key shown, converted with ToString.
        spyHUDRef.allianceName.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i452").ToString();
        spyHUDRef.honorPoints.text = Singleton<cLocale>.Instance.GetString("KEY_HONOR_POINTS") + ":";
        spyHUDRef.honorPointsValue.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i3245").ToString();

        spyHUDRef.fightLost.text = Singleton<cLocale>.Instance.GetString("KEY_FIGHTS_LOST_COLON");
        spyHUDRef.fightLostvalue.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i12").ToString();

        spyHUDRef.fightWon.text = Singleton<cLocale>.Instance.GetString("KEY_FIGHTS_WON_COLON");
        spyHUDRef.fightWonValue.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i27").ToString();

        spyHUDRef.armySize.text = Singleton<cLocale>.Instance.GetString("KEY_ARMY_SIZE") + ":";
        spyHUDRef.armySizeValue.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i349").ToString();

        spyHUDRef.level.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":";
        spyHUDRef.levelValue.text = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i28").ToString();
        // Honour gain and loss get explicit signs; entries 15 and 8 display as +15 and -8.
        spyHUDRef.honourPointWin.text = "+" + GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i3283").ToString();
        spyHUDRef.honourPointLose.text = "-" + GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.SpyUserData, "i3284").ToString();

        SetVipBadge();

        Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONS", spyHUDRef.chapmions);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", spyHUDRef.attack);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DOMINION", spyHUDRef.dominion);
        Singleton<cLocale>.Instance.SetLabelString("KEY_INVENTORY", spyHUDRef.inventory);

        // Checks the alliance label text set above; when it reads 5010, the localized
        // not-in-alliance text replaces it.
        if (spyHUDRef.allianceName.text.Equals("5010"))
            Singleton<cLocale>.Instance.SetLabelString("KEY_NOT_IN_ALLIANCE", spyHUDRef.allianceName);
    }

    private void SetVipBadge()
    {
        string vip_prefix = "badge_";
        // VIP level of the spied user; zero or less hides the badge.
        int vip_string = GenericHelper.GetInt("i3290", Singleton<cData>.Instance.GameData.SpyUserData);
        if(vip_string > 0)
        {
            NGUITools.SetActive(spyHUDRef.vipBadge, true);
            // The level as a string keys VipSettingsDictionary, and that entry gives the sprite
            // suffix: level 3 shows V3 and a sprite named badge_ plus the value under i3259.
            Dictionary<string, object> vipSettingsDict = GenericHelper.GetDictionary(vip_string.ToString(), Singleton<cData>.Instance.GameData.VipSettingsDictionary);
            spyHUDRef.vipLevelLbl.text = "V" + vip_string;
            spyHUDRef.vipBadgeImage.spriteName = vip_prefix + GenericHelper.GetString("i3259", vipSettingsDict);
            // MakePixelPerfect resets the sprite to its native size, so the 0.4 scale must come
            // after it.
            spyHUDRef.vipBadgeImage.MakePixelPerfect();
            spyHUDRef.vipBadgeImage.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            // The username moves 40 units right, from -315 to -275, to make room for the badge.
            spyHUDRef.username.transform.localPosition = new Vector3(-275, 23, 0);
        }
        else
        {
            spyHUDRef.username.transform.localPosition = new Vector3(-315, 23, 0);
            NGUITools.SetActive(spyHUDRef.vipBadge, false);
        }
    }
    /******* USER INTERACTIONS *******/
    public void ProfileClicked()
    {
        Singleton<cInventory>.Instance.Open();
    }

    public void DominionClicked()
    {
        Singleton<cDominion>.Instance.Open();
    }

    /// <summary>
    /// Called as the back action registered in Open and also from eSpyHUD. It shows the loader,
    /// closes the view, then returns to the base.
    /// </summary>
    public void BackClicked()
    {
        Singleton<SNSLoader>.Instance.Show();
        Close();
        Singleton<cIso>.Instance.BackToBaseFromSpying();
    }

    public void ChampionClicked()
    {
        Singleton<cViewChampionsDialog>.Instance.OpenChampionsDialog(Singleton<cData>.Instance.GameData.EnemyHeroDictionary);
    }

    public void AttackClicked()
    {
        // Tutorial progress is advanced first, but the inbox entry and the battle run in both
        // modes.
        if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
            Singleton<cTutorial>.Instance.BattleClicked();
        }
        Singleton<cInbox>.Instance.SetNewsItemOnAttack();
        // The battle target is the displayed username text, so in tutorial mode it is the
        // localized opponent name.
        Singleton<cBattle>.Instance.PerformBattle(spyHUDRef.username.text, GetType());
    }
}
