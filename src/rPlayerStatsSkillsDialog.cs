/*
 * Labels and the allocate button inside the skills dialog. cPlayerStatsView gets them from the
 * SkillsDialog object on load.
 */
using UnityEngine;

/// <summary>
/// rPlayerStats Skills Dialog.
/// </summary>
public class rPlayerStatsSkillsDialog : MonoBehaviour {

    #region Fields

    public UILabel SkillsTitle;
    
    public UILabel Attack_Skills;
    public UILabel Defense_Skills;
    public UILabel Energy_Skills;
    public UILabel Stamina_Skills;
    public UILabel Total_Energy_Skills;
    public UILabel Total_Attack_Skills;
    public UILabel Total_Defense_Skills;
    public UILabel Total_Stamina_Skills;

    public UILabel SkillCost_1;
    /// <summary>
    /// Receives the StaminaSkillUnit number, not localized text.
    /// </summary>
    public UILabel SkillCost_2;
    public UILabel SkillCost_3;

    public UILabel Done_Skills;
    public UILabel Reallocate_Skills;
    public UILabel SkillPointsAvailable_Skills;

    /// <summary>
    /// Pulses while enabled; DisableAllocationButton stops the pulse and resets its scale.
    /// </summary>
    public UIButton allocateSkillsBtn;
    #endregion
}
