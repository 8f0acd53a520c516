/*
 * Holds a crate-info card's hero and the widgets that show its name, stats and image.
 */
using UnityEngine;

public class rCrateInfoHeroCard : MonoBehaviour
{
    public mHero hero;

    public UILabel heroName;
    public UILabel heroAttack;
    public UILabel heroDefense;
    public UITexture heroImage;
}
