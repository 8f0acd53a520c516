/*
 * Holds a summon cell's crate and the widgets that show its name, image, price and buy label.
 */
using UnityEngine;

public class rSummonCell : MonoBehaviour
{
    public mCrate crate;

    public UILabel crateName;
    public UILabel buyButtonLabel;
    public UILabel crateCost;
    public UITexture crateImage;
}
