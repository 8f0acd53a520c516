/*
 * Inspector references to the daily bonus dialog's labels, reward image, glow and day slots.
 */
using UnityEngine;

public class rDailyBonus : MonoBehaviour
{
    public rDailyBonusItem[] items;

    public UILabel title;

    public UILabel comebackEveryDayLbl;
    public UILabel bonusEarnedLbl;

    public UILabel bonusCount;
    public UISprite rewardImage;

    public Transform glowTransform;
}
