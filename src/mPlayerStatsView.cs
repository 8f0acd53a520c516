/*
 * Holds the open stats menu's three reference components and the avatar animation frame rate.
 * cPlayerStatsView fills the references during load and reads them through its forwarding
 * properties; all three start as null.
 */
using UnityEngine;

/// <summary>
/// Player Stats View Model
/// </summary>
public class mPlayerStatsView : MonoBehaviour
{
    /// <summary>
    /// Read by cPlayerStatsView.AnimateCharacter as the sprite animation's frames per second.
    /// </summary>
    private const int AVATAR_ANIMATION_FRAMERATE = 5;
    rPlayerStats playerStatsReference;
    rplayerStatsHeroesDialog statsDialogReference;
    rPlayerStatsSkillsDialog skillsDialogReference;

    #region Constructors

    public mPlayerStatsView()
    {
        this.playerStatsReference = null;
        this.statsDialogReference = null;
        this.skillsDialogReference = null;
    }

    #endregion

    #region Constants

    public int animationFrameRateConst
    {
        get { return AVATAR_ANIMATION_FRAMERATE; }
    }

    #endregion

    #region Getters and Setters

    public rPlayerStatsSkillsDialog SkillsDialogReference
    {
        get { return skillsDialogReference; }
        set { skillsDialogReference = value; }
    }

    public rplayerStatsHeroesDialog StatsDialogReference
    {
        get { return statsDialogReference;}
        set  {statsDialogReference = value;}
    }

    public rPlayerStats PlayerStatsReference  
    {
        get { return playerStatsReference; }
        set  {playerStatsReference = value;}
    }

    #endregion
}
