/*
 * Inspector-assigned references for the stats menu prefab. cPlayerStatsView gets them from the
 * prefab root on load and writes text, active states and textures into them. The two dialog
 * objects also carry the skills and heroes dialog components that the view fetches.
 */
using UnityEngine;

/// <summary>
/// Player Stats Script
/// </summary>
public class rPlayerStats : MonoBehaviour 
{
    #region Fields

    /// <summary>
    /// Only one of these dialogs is active at a time; the tab open methods swap them.
    /// </summary>
    public GameObject StatsDialog;
    public GameObject SkillsDialog;
    
    /// <summary>
    /// Each On/Off pair is always toggled to opposite states by the view.
    /// </summary>
    public GameObject StatTabButtonOn;
    public GameObject StatTabButtonOff;
    public GameObject SkillTabOn;
    public GameObject SkillTabOff;

    public UILabel Label_Title;
    public UILabel LOC_SkillTab_Title;
    public UILabel Loc_HeroTab_Title;
    public UILabel Label_Coins;
    public UILabel Label_Diamonds;

    public UILabel Label_HerosTab;
    public UILabel Label_SkillsTab;

    public UILabel Label_Hero_HP;
    public UILabel Label_Hero_ATK;
    public UILabel Label_Hero_DEF;
    public UILabel Label_BASEDEF;
    public UILabel Label_Hero_HONOR;
    public UILabel Label_Hero_REP;
    public UILabel Label_Hero_RaidsWon;
    public UILabel Label_Hero_RaidsLost;
    public UILabel Label_Hero_HitListKills;
    public UILabel Label_Hero_HitListDeaths;

    /// <summary>
    /// Filled in slot order by LoadChampions; a slot with no champion or no texture is deactivated.
    /// </summary>
    public UITexture Texture_LeftGuard1;
    public UITexture Texture_LeftGuard2;
    public UITexture Texture_Leader;
    public UITexture Texture_RightGuard1;
    public UITexture Texture_RightGuard2;
    
    public UILabel LOC_HP;
    public UILabel LOC_ATK;
    public UILabel LOC_DEF;
    public UILabel LOC_BASEDEF;
    public UILabel LOC_HON;
    public UILabel LOC_REP;
    public UILabel LOC_REP2;
    public UILabel LOC_REP3;
    public UILabel LOC_RaidsWon;
    public UILabel LOC_RaidsLost;
    public UILabel LOC_KillsHitList;
    public UILabel LOC_DeathsHitList;
    public UILabel LOC_Heroes;
    public UILabel LOC_ViewHeroes;

    public UILabel Label_Skills_Add_Attack;
    public UILabel Label_Skills_Add_Defence;
    public UILabel Label_Skills_Add_Energy;
    public UILabel Label_Skills_Add_Stamina;
    public UILabel Label_Skills_TotalAttack;
    public UILabel Label_Skills_TotalDefence;
    public UILabel Label_Skills_TotalEnergy;
    public UILabel Label_Skills_TotalStamina;
    public UILabel Label_Skills_TotalSkillPoints;
    public UILabel SkillPointsTagText;
    /// <summary>
    /// Shown only while the points to spend are above zero.
    /// </summary>
    public UISprite SkillPointsTagImage;

    public UIButton Button_AddEnergy;
    public UIButton Button_AddStamina;
    public UIButton Button_AddAttack;
    public UIButton Button_AddDefense;
    /// <summary>
    /// Controlled only through isEnabled; its cost label shows SkillResetCost.
    /// </summary>
    public UIButton Button_ReallocateSkillPoints;
    public UILabel Label_ReallocateSkillPoints;

    /// <summary>
    /// Passed with maskShader to GenericHelper.MaskTexture each time a champion texture is shown.
    /// </summary>
    public UITexture mask;
    public Shader maskShader;

    #endregion
}
