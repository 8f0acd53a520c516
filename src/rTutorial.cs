/*
 * Holds the tutorial overlay's scene references that cTutorial shows and hides: the assistant, its
 * mirrored copy, per-step guide arrows, and the recover account and continue controls.
 */
using UnityEngine;

public class rTutorial : MonoBehaviour {

    public GameObject assistant;
    /// <summary>
    /// Takes over from the plain assistant once the enemy base loads.
    /// </summary>
    public GameObject assistantFlipped;
    public UILabel assistantMessage;

    public GameObject selectMarketArrow;
    public GameObject selectJobArrow;
    public GameObject selectAttackArrow;
    
    public GameObject selectSoldierArrow;
    public GameObject selectWeaponTabArrow;
    public GameObject selectWeaponArrow;

    public GameObject selectHeroArrow;
    public GameObject selectCloseHeroDialogArrow;

    public GameObject selectScoutArrow;

    public GameObject selectBattleArrow;
    /// <summary>
    /// Shown when battle starts, hidden on submit, shown again when the battle completes.
    /// </summary>
    public GameObject doAttackArrow;
        
    public UILabel continueLable;
    public GameObject continueButton;

    public GameObject recoverAccount;
    public UILabel recoverLabel;
    public GameObject textStrip;
    public GameObject textStripMax;

    public GameObject assistantFlippedMessage;
    public GameObject assistantFlippedMessageMax;

    public UILabel recoverText;

    public GameObject SelectGoToAltarArrow;

}
