/*
 * Holds the widgets of the ten character frames, grouped under one parent object per side. Each
 * slot has four references: a frame texture, a title label, a name label and a sprite texture. The
 * slot names follow the same LGuard, LHand, Leader, RHand, RGuard order as cFramesView.FrameID.
 */
using UnityEngine;

public class rFrames : MonoBehaviour
{
  /// <summary>
  /// Turning a parent on or off affects all five frames of that side together.
  /// </summary>
  public GameObject attackerFramesParent;
  public UITexture attackerLGuard;
  public UILabel attackerLGuardTitle;
  public UILabel attackerLGuardName;
  public UITexture attackerLGuardSprite;
  public UITexture attackerLHand;
  public UILabel attackerLHandTitle;
  public UILabel attackerLHandName;
  public UITexture attackerLHandSprite;
  public UITexture attackerLeader;
  public UILabel attackerLeaderTitle;
  public UILabel attackerLeaderName;
  public UITexture attackerLeaderSprite;
  public UITexture attackerRHand;
  public UILabel attackerRHandTitle;
  public UILabel attackerRHandName;
  public UITexture attackerRHandSprite;
  public UITexture attackerRGuard;
  public UILabel attackerRGuardTitle;
  public UILabel attackerRGuardName;
  public UITexture attackerRGuardSprite;

  public GameObject defenderFramesParent;
  /// <summary>
  /// The defender group follows exactly the same slot order and four-field layout as the attacker
  /// group.
  /// </summary>
  public UITexture defenderLGuard;
  public UILabel defenderLGuardTitle;
  public UILabel defenderLGuardName;
  public UITexture defenderLGuardSprite;
  public UITexture defenderLHand;
  public UILabel defenderLHandTitle;
  public UILabel defenderLHandName;
  public UITexture defenderLHandSprite;
  public UITexture defenderLeader;
  public UILabel defenderLeaderTitle;
  public UILabel defenderLeaderName;
  public UITexture defenderLeaderSprite;
  public UITexture defenderRHand;
  public UILabel defenderRHandTitle;
  public UILabel defenderRHandName;
  public UITexture defenderRHandSprite;
  public UITexture defenderRGuard;
  public UILabel defenderRGuardTitle;
  public UILabel defenderRGuardName;
  public UITexture defenderRGuardSprite;
}
