/*
 * Holds ten numbered GameObject references for each side: attacker_1 to attacker_10 and defender_1
 * to defender_10.
 */
using UnityEngine;

public class rBuffPositions : MonoBehaviour
{
  //attacker

  public GameObject attacker_1;
  /// <summary>
  /// Numbering starts at 1, and being separate fields these cannot be indexed; picking a slot by
  /// number needs a branch or a list built from them.
  /// </summary>
  public GameObject attacker_2;
  public GameObject attacker_3;
  public GameObject attacker_4;
  public GameObject attacker_5;
  public GameObject attacker_6;
  public GameObject attacker_7;
  public GameObject attacker_8;
  public GameObject attacker_9;
  public GameObject attacker_10;

  //defender

  public GameObject defender_1;
  public GameObject defender_2;
  public GameObject defender_3;
  public GameObject defender_4;
  public GameObject defender_5;
  public GameObject defender_6;
  public GameObject defender_7;
  public GameObject defender_8;
  public GameObject defender_9;
  public GameObject defender_10;
}
