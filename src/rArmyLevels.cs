/*
 * Holds six level objects for each side as separate numbered fields, not an array.
 */
using UnityEngine;

public class rArmyLevels : MonoBehaviour
{
  /// <summary>
  /// These cannot be indexed, so any code that picks a level by number has to name each field in
  /// turn.
  /// </summary>
  public GameObject attackerLevel1;
  public GameObject attackerLevel2;
  public GameObject attackerLevel3;
  public GameObject attackerLevel4;
  public GameObject attackerLevel5;
  public GameObject attackerLevel6;

  public GameObject defenderLevel1;
  public GameObject defenderLevel2;
  public GameObject defenderLevel3;
  public GameObject defenderLevel4;
  public GameObject defenderLevel5;
  public GameObject defenderLevel6;
}
