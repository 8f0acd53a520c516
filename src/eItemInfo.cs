/*
 * On click, passes the public item field to cBattleArmyInfoView.ShowItemInfo.
 */
using UnityEngine;

public class eItemInfo : MonoBehaviour
{
  public mIsoObjectExt item;
  
  public void ItemInfoClicked()
  {
    Singleton<cBattleArmyInfoView>.Instance.ShowItemInfo(item);
  }
}
