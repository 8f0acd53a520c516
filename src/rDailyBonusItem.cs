/*
 * One day slot: its label and tick, coins, gems and unknown markers.
 */
using UnityEngine;

public class rDailyBonusItem : MonoBehaviour
{
    public UILabel DayLbl;

    public GameObject tick;
    public GameObject coins;
    public GameObject gems;
    public GameObject unknown;
}
