/*
 * References to one buff widget's labels and sprites. eBuff passes this to cBuffsHelper when the
 * buff is clicked.
 */
using UnityEngine;

public class rBuff : MonoBehaviour
{
  public UILabel countLbl;
  public UISprite glowImg;
  public UISprite nameImg;
  public UILabel nameLbl;
}
