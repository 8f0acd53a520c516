/*
 * Button event handlers on the player stats prefab; each one forwards a click to the cPlayerStats
 * singleton. The champion slot handlers pass fixed indexes 0 to 4 in the same left-to-right order
 * that cPlayerStatsView.LoadChampions uses to fill the slot textures.
 */
using UnityEngine;

public class ePlayerStatsClick : MonoBehaviour
{

    #region CLICKS
    public void SkillsTabClicked()
    {
        Singleton<cPlayerStats>.Instance.OpenSkillsTab();
    }

    public void StatsHeroTabClicked()
    {
        Singleton<cPlayerStats>.Instance.OpenHeroesTab();
    }

    /// <summary>
    /// Same handler that loadPlayerStatsMenu registers with the view stack for closing.
    /// </summary>
    public void CloseClicked()
    {
        Singleton<cPlayerStats>.Instance.CloseClicked();
    }

    public void AddAttackClicked()
    {
        Singleton<cPlayerStats>.Instance.AddAttack();
    }

    public void AddDefenseClicked()
    {
        Singleton<cPlayerStats>.Instance.AddDefense();
    }

    public void AddEnergyClicked()
    {
        Singleton<cPlayerStats>.Instance.AddEnergy();
    }

    public void AddStaminaClicked()
    {
        Singleton<cPlayerStats>.Instance.AddStamina();
    }

    public void DoneButtonClicked()
    {
        Singleton<cPlayerStats>.Instance.Done();
    }

    public void ReallocateSkillsButtonClicked()
    {
        Singleton<cPlayerStats>.Instance.ReallocateSkillsClicked();
    }

    public void ViewHeroesButtonTapped()
    {
        Singleton<cPlayerStats>.Instance.OpenViewHeroesScreen();
    }

    /// <summary>
    /// Index 0 is the leftmost slot; LeftHand is 1, Leader 2, RightHand 3 and RightGuard 4.
    /// </summary>
    public void LeftGuardianTapped()
    {
        Singleton<cPlayerStats>.Instance.OpenHeroBookClicked(0);
    }

    public void LeftHandTapped()
    {
        Singleton<cPlayerStats>.Instance.OpenHeroBookClicked(1);
    }

    public void LeaderTapped()
    {
        Singleton<cPlayerStats>.Instance.OpenHeroBookClicked(2);
    }

    public void RightHandTapped()
    {
        Singleton<cPlayerStats>.Instance.OpenHeroBookClicked(3);
    }

    public void RightGuardTapped()
    {
        Singleton<cPlayerStats>.Instance.OpenHeroBookClicked(4);
    }
    #endregion
}
