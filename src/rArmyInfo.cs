/*
 * Holds references to the widgets of the army info panel, so other code can fill them in. There is
 * one attacker block and one defender block of hero texture, level, name, army size, equipment and
 * happiness labels, each with a scroll view and a grid. After them comes the help panel.
 */
using UnityEngine;

public class rArmyInfo : MonoBehaviour
{
  public UILabel maintitleLbl;
  public UITexture attackerHero;
  public UILabel attackerLevel_text;
  public UILabel attackerLevel_value;
  public UILabel attackerName;
  public UILabel attackerArmySize_text;
  public UILabel attackerArmySize_value;
  public UILabel attackerEquipmentUsed_text;
  public UILabel attackerEquipmentUsed_value;
  public UILabel attackerHappiness_Text;
  public UILabel attackerHappiness_Value;
  /// <summary>
  /// The attacker side has only a bonus-defense text label, with no value label beside it.
  /// </summary>
  public UILabel attackerBonusDefense_Text;
  public UIScrollView attackerScroll;
  public UIGrid attackerGrid;

  public UITexture defenderHero;
  public UILabel defenderLevel_text;
  public UILabel defenderLevel_value;
  public UILabel defenderName;
  public UILabel defenderArmySize_text;
  public UILabel defenderArmySize_value;
  public UILabel defenderEquipmentUsed_text;
  public UILabel defenderEquipmentUsed_value;
  public UILabel defenderHappiness_Text;
  public UILabel defenderHappiness_Value;
  /// <summary>
  /// The defender side has a defense text and value pair plus a bonus-damage text, unlike the
  /// attacker block above.
  /// </summary>
  public UILabel defenderDefense_Text;
  public UILabel defenderDefense_Value;
  public UILabel defenderBonusDamage_Text;
  public UIScrollView defenderScroll;
  public UIGrid defenderGrid;

  /// <summary>
  /// armyHelp is the help panel object; the labels after it hold its title and its description
  /// texts.
  /// </summary>
  public GameObject armyHelp;
  public UILabel titleLbl;
  public UILabel generalDesc;
  public UILabel weaponLbl;
  public UILabel armorLbl;
  public UILabel vehicleLbl;
  public UILabel soldierDesc;
  public UILabel repDesc;
  public UILabel defDesc;
}
