/*
 * Icon texture and name label of one unlocked-item cell.
 */
using UnityEngine;

public class rUnlockedItem : MonoBehaviour
{
    public UITexture itemIcon;
    public UILabel itemName;
}
