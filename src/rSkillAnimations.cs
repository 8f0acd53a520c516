/*
 * Holds the effect objects for each battle skill animation, grouped by skill. Most skills pair a
 * moving object with an exploding or explosion object. Some have separate attacker and defender
 * versions.
 */
using UnityEngine;

public class rSkillAnimations : MonoBehaviour
{
  // fireStrike

  public GameObject fireStrike;
  public GameObject fireStrike_exploding;

  // frostFrenzy

  public GameObject frostFrenzy;
  public GameObject frostFrenzy_exploding;

  // heroicStrike

  public GameObject heroicStrike;
  public GameObject heroicStrike_exploding;

  // frostBite

  public GameObject frostBite;
  public GameObject frostBite_explosion;
  public UISprite frostBite_IceSprite;

  // cripple

  public GameObject crippleEffect;
  public GameObject cripple_explosion;
  public UISprite cripple_sprite;

  // fire lust

  public GameObject fireLustTrail_Attacker;
  /// <summary>
  /// Fire lust keeps a trail and a ball for each side, plus shared absorb and fire-strike objects.
  /// </summary>
  public GameObject fireLustTrail_Defender;

  public GameObject fireLustBall_Attacker;
  public GameObject fireLustBall_Defender;

  public GameObject fireLust_Absorb;
  public GameObject fireLust_FireStrike;

  // lifeSteal

  public GameObject lifeStealTrail_Attacker;
  /// <summary>
  /// Life steal follows the same layout as fire lust: one trail and one effect per side, plus a
  /// single shared absorb object.
  /// </summary>
  public GameObject lifeStealTrail_Defender;

  public GameObject lifeSteal_Attacker;
  public GameObject lifeSteal_Defender;
  
  public GameObject lifeSteal_Absorb;


  // ELEMENTALSSS

  public GameObject hellFire;
  /// <summary>
  /// Of the elemental effects, only ice storm has separate attacker and defender objects.
  /// </summary>
  public GameObject healingWave;
  public GameObject iceStorm_attacker;
  public GameObject iceStorm_defender;
  public GameObject fatalWind;

  // ARCANESSS

  public GameObject blades;
  /// <summary>
  /// The arcane blades effect has a parent object plus a left and a right blade sprite.
  /// </summary>
  public UISprite bladeL;
  public UISprite bladeR;

  // STRENGTH

  public GameObject slash;
}
