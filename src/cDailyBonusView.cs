/*
 * Builds the daily bonus dialog: Open instantiates the DailyBonus prefab, registers it on the view
 * stack with cDailyBonus.Close as its close action, fills localized labels and the day slots, and
 * starts a spinning glow. Close destroys the instance Open stored in refs, so it must follow an
 * Open.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class cDailyBonusView : Singleton<cDailyBonusView>
{
    private rDailyBonus refs;

    protected cDailyBonusView()
    {
    }

    public void Open(int bonusDay, string bonusType, string amount)
    {
        var prefab = Instantiate(Resources.Load("DailyBonus")) as GameObject;

        Singleton<cViewStack>.Instance.PushView(prefab, Singleton<cDailyBonus>.Instance.Close);

        prefab.transform.parent = Singleton<rDialogs>.Instance.transform;
        prefab.transform.localPosition = new Vector3(0, -30, 0);
        prefab.transform.localScale = Vector3.one;

        refs = prefab.GetComponent<rDailyBonus>();
        refs.bonusCount.text = amount;

        Singleton<cLocale>.Instance.SetLabelString("KEY_DAILY_BONUS", refs.title);
        Singleton<cLocale>.Instance.SetLabelString("KEY_COMEBACK_EVERYDAY", refs.comebackEveryDayLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS_TODAY", refs.bonusEarnedLbl);

        refs.items[0].DayLbl.text = Singleton<cLocale>.Instance.GetString("KEY_DAY") + " 1";
        refs.items[1].DayLbl.text = Singleton<cLocale>.Instance.GetString("KEY_DAY") + " 2";
        refs.items[2].DayLbl.text = Singleton<cLocale>.Instance.GetString("KEY_DAY") + " 3";
        refs.items[3].DayLbl.text = Singleton<cLocale>.Instance.GetString("KEY_DAY") + " 4";
        refs.items[4].DayLbl.text = Singleton<cLocale>.Instance.GetString("KEY_DAY") + " 5";

        // Days before bonusDay get ticks, days after it get the unknown marker, and today's slot
        // shows the reward. E.g. bonusDay 3 ticks items 0 and 1, marks items 3 and 4, and fills
        // items[2]; bonusDay must be 1 to 5 to index items.
        if (bonusDay > 1)
            for (var i = bonusDay - 2; i >= 0; i--) NGUITools.SetActive(refs.items[i].tick, true);

        if (bonusDay < 5) for (var i = bonusDay; i < 5; i++) NGUITools.SetActive(refs.items[i].unknown, true);

        if (bonusType.Equals("i17"))
        {
            NGUITools.SetActive(refs.items[bonusDay - 1].gems, true);
            refs.rewardImage.spriteName = "diamondBonus";
        }
        else
        {
            NGUITools.SetActive(refs.items[bonusDay - 1].coins, true);
            refs.rewardImage.spriteName = "DailyBonus_Smallcoins";
        }

        // Turns the glow a full circle every 25 seconds at constant speed, repeated 1000000 times.
        DOTween.Sequence()
            .Insert(
                0,
                refs.glowTransform.DORotate(new Vector3(0, 0, -360), 25, RotateMode.LocalAxisAdd)
                    .SetEase(Ease.Linear))
            .SetLoops(1000000);
    }

    public void Close()
    {
        Destroy(refs.gameObject);
    }
}
