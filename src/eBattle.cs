/*
 * Button handlers for the battle screen. Flee, attack, army info, done and the two flee-dialog
 * buttons are passed straight on to the shared cBattle instance. The four skill buttons instead
 * change a counter on the shared cBattleView and ask it to redraw its labels.
 */
using UnityEngine;

public class eBattle : MonoBehaviour
{
  public void FleeBtnClicked()
  {
    Singleton<cBattle>.Instance.FleeBtnClicked();
  }

  public void AttackBtnClicked()
  {
    Singleton<cBattle>.Instance.AttackBtnClicked();
  }

  public void ArmyInfoClicked()
  {
    Singleton<cBattle>.Instance.ArmyInfoBtnClicked();
  }

  public void DoneBtnClicked()
  {
    Singleton<cBattle>.Instance.DoneBtnClicked();
  }

  public void CloseFleeBtnClicked()
  {
    Singleton<cBattle>.Instance.CloseFleeBtnClicked();
  }

  public void ContinueFleeBtnClicked()
  {
    Singleton<cBattle>.Instance.ContinueFleeBtnClicked();
  }

  public void AttackerSkillPlusClicked()
  {
    // Each skill handler changes the counter first and then calls updateSkillsLbls, so the labels
    // are redrawn from the value already changed.
    Singleton<cBattleView>.Instance.attackerSkill++;
    Singleton<cBattleView>.Instance.updateSkillsLbls();
  }

  public void AttackerSkillMinusClicked()
  {
    Singleton<cBattleView>.Instance.attackerSkill--;
    Singleton<cBattleView>.Instance.updateSkillsLbls();
  }

  public void DefenderSkillPlusClicked()
  {
    Singleton<cBattleView>.Instance.defenderSkill++;
    Singleton<cBattleView>.Instance.updateSkillsLbls();
  }

  public void DefenderSkillMinusClicked()
  {
    Singleton<cBattleView>.Instance.defenderSkill--;
    Singleton<cBattleView>.Instance.updateSkillsLbls();
  }
}
