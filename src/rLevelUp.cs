/*
 * Inspector-set references in the level-up prefab that cLevelUpView fills and toggles: the title
 * texture and labels, the unlocked-items scroll view and background, and the objects it shows or
 * hides.
 */
using UnityEngine;

public class rLevelUp : MonoBehaviour
{
    public UITexture title;

    public UILabel lblCongrats;
    public UILabel lblCongrats2;
    public UILabel lblLevelCount;

    public UILabel lblGems;
    public UILabel lblGemCount;

    public UILabel lblEnergy;
    public UILabel lblStamina;

    public UILabel lblSpend;
    public UILabel lblGained;
    public UILabel lblAdvice;

    public UILabel lblUnlocked;

    public UIScrollView unlockedItemsScroll;
    public UISprite imgBackground;
    public GameObject dividerLine;
    public GameObject unlockedCount;
    public GameObject dragScrollArea;
    public GameObject blocker;
    public Transform bgGlowTransform;
}
