/*
 * References the image texture and the count label of one item entry.
 */
using UnityEngine;

public class rItemInArmyInfo : MonoBehaviour
{
  public UITexture itemImage;
  public UILabel itemCount;
}
