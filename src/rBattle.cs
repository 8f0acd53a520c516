/*
 * Holds references to the battle screen's widgets and assets, so battle code can reach them from
 * one component. It covers names, health bars and labels, rewards, the ten character frame
 * textures, slash and hit effects for each element, the battle-end dialog and the two flee
 * dialogs.
 */
using UnityEngine;

public class rBattle : MonoBehaviour
{
  public GameObject armyInfo;

  public UITexture bg;
  
  // instances
  public UIButton attackBtn;
  public UILabel attackerNameLbl;
  public UILabel defenderNameLbl;
  public UILabel attackerHealthLbl;
  public UILabel defenderHealthLbl;
  public UISprite attackerhealthBarRed;
  public UISprite defenderhealthBarRed;
  public UISprite attackerHealthBarGlow;
  public UISprite defenderHealthBarGlow;
  public UISprite tigerEyes;
  public UILabel coinsLbl;
  public UILabel xpLbl;
  public UILabel honorPointsGainTitleLbl;
  public UILabel honorPointsLoseTitleLbl;
  public UILabel honorPointsGainLbl;
  public UILabel honorPointsLoseLbl;
  public UILabel timerLbl;
  public UILabel attackBtnLbl;
  public UILabel armyInfoBtnLbl;
  public UILabel fleeBtnLbl;
  public UILabel fleeCostLbl;
  public UIGrid attackerGrid;
  public UIGrid defenderGrid;
  public UITexture mask;
  public UITexture maskSquare;
  /// <summary>
  /// Three shaders are kept here so that textures can be switched between normal, grayscale-mask
  /// and grayscale rendering at run time.
  /// </summary>
  public Shader shader;
  public Shader grayScaleMask;
  public Shader greyScaleShader;

  /// <summary>
  /// The ten frame textures use the same slot names as cFramesView.FrameID in eFrame, five for each
  /// side.
  /// </summary>
  public UITexture attackerLGuard;
  public UITexture attackerLHand;
  public UITexture attackerLeader;
  public UITexture attackerRHand;
  public UITexture attackerRGuard;
  public UITexture defenderLGuard;
  public UITexture defenderLHand;
  public UITexture defenderLeader;
  public UITexture defenderRHand;
  public UITexture defenderRGuard;
  public UISprite attackerArmySlash;
  public UISprite defenderArmySlash;

  /// <summary>
  /// Each side has one slash sprite for each of four elements, fire, arcane, ice and strength,
  /// besides the general army slash above.
  /// </summary>
  public UISprite attackerSlashFire;
  public UISprite attackerSlashArcane;
  public UISprite attackerSlashIce;
  public UISprite attackerSlashStrength;
  
  public UISprite defenderSlashFire;
  public UISprite defenderSlashArcane;
  public UISprite defenderSlashIce;
  public UISprite defenderSlashStrength;

  /// <summary>
  /// The hit sprite comes in a plain form and one form per element, matching the slash set; defend
  /// and hpLossLbl are shown on the side that takes the hit.
  /// </summary>
  public UISprite hit;
  public UISprite hitFire;
  public UISprite hitIce;
  public UISprite hitArcane;
  public UISprite hitStrength;
  public UISprite defend;
  public UILabel hpLossLbl;

  public GameObject attackerArmy;
  public GameObject defenderArmy;

  /// <summary>
  /// The battle-end dialog has separate won and loss frames, plus reward labels for coins,
  /// experience and honor points.
  /// </summary>
  public GameObject battleEndDialogParent;
  public GameObject battleEndDialog;
  public UILabel battleEndCoinsTextLbl;
  public UILabel battleEndCoinsLbl;
  public UILabel battleEndExpTextLbl;
  public UILabel battleEndXpLbl;

  public UILabel battleEndHonorPointsTextLbl;
  public UILabel battleEndHonorPointsLbl;

  public UISprite battleEndWonFrame;
  public UISprite battleEndLossFrame;
  public UISprite battleEndWonTitle;
  public UITexture battleEndWonTitleText;
  public UITexture battleEndHero;
  public UIButton battleEndDoneBtn;
  public UILabel battleEndDoneBtnLbl;

  public UISprite dot1;
  public UISprite dot2;
  public UISprite dot3;

  /// <summary>
  /// There are two flee dialogs, one for before the first attack and one for after it. Only the
  /// second has HP-loss text and two body labels.
  /// </summary>
  public GameObject fleeDialogBeforeFirstAttack;
  public UILabel fleeDialogBeforeFirstAttack_Title;
  public UILabel fleeDialogBeforeFirstAttack_Text;
  public UILabel fleeDialogBeforeFirstAttack_Continue;

  public GameObject fleeDialogAfterFirstAttack;
  public UILabel fleeDialogAfterFirstAttack_Title;
  public UILabel fleeDialogAfterFirstAttack_Text1;
  public UILabel fleeDialogAfterFirstAttack_Text2;
  public UILabel fleeDialogAfterFirstAttack_HPLose_Text;
  public UILabel fleeDialogAfterFirstAttack_Continue;

  public UISprite glowOverlayCard;

  public GameObject cachedBuffIcon;

  public GameObject attackerbuffParent;
  public GameObject defenderbuffParent;

  /// <summary>
  /// These labels show the skill counters that eBattle's plus and minus buttons change.
  /// </summary>
  public UILabel attackerSkill;
  public UILabel defenderSkill;

  public GameObject debugMode;
}
