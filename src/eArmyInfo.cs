/*
 * Button handlers that pass close clicks and help-panel open and close clicks on to the shared
 * cBattleArmyInfoView instance.
 */
using UnityEngine;

public class eArmyInfo : MonoBehaviour
{
  public void closeBtnClick()
  {
    Singleton<cBattleArmyInfoView>.Instance.Close();
  }

  public void CloseArmyInfoHelp()
  {
    Singleton<cBattleArmyInfoView>.Instance.CloseArmyInfoHelp();
  }

  public void OpenArmyInfoHelp()
  {
    Singleton<cBattleArmyInfoView>.Instance.OpenArmyInfoHelp();
  }
}
