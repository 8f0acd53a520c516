/*
 * Working state for a skill allocation session. The constructor takes the available skill points
 * and the energy and stamina caps from PlayerData at that moment and starts all pending counters
 * at zero. ResetDataPostReallocate loads the counters and caps from a server reply, while
 * ResetData clears only the counters. The Server* getters read their value from ServerAtkDefDict
 * on every access.
 */
using UnityEngine;
using System.Collections.Generic;

public class mPlayerStatsData
{    
    private float serverAttackScore;
    private float serverDefenseScore;
    private float serverAttDefDampening;
    private float serverRepMult;
    private Dictionary<string, object> serverAtkDefDict;

    public mPlayerStatsData()
    {
        this.LoadedChampions = false;
        // Taken once from PlayerData; later changes to SkillPoints are not seen until a new
        // instance is made or ResetDataPostReallocate runs.
        this.TotalSkillPoints =  Singleton<cData>.Instance.PlayerData.SkillPoints;
        this.AttackSkillPoints = 0;
        this.DefenseSkillPoints = 0;
        this.StaminaSkillPoints = 0;
        this.EnergySkillPoints = 0;
        this.SkillPointsChanged = false;
        this.EnergyCap = Singleton<cData>.Instance.PlayerData.EnergyCap;
        this.StaminaCap = Singleton<cData>.Instance.PlayerData.StaminaCap;
        this.AddedAttack = 0;
        this.AddedDefense = 0;
        this.AddedEnergy = 0;
        this.AddedStamina = 0;
        this.ShouldClose = false;
    }

    #region Getters and Setters

    public bool LoadedChampions { get; set; }    
    public int TotalSkillPoints { get; set; }
    public int EnergySkillPoints { get; set; }
    public int AttackSkillPoints { get; set; }
    public int DefenseSkillPoints { get; set; }
    public int StaminaSkillPoints { get; set; }
    public bool SkillPointsChanged { get; set; }
    public int EnergyCap { get; set; }
    public int StaminaCap { get; set; }
    /// <summary>
    /// TotalEnergy, TotalStamina and AtkDefSkillsDictionary are not set by the constructor, so they
    /// start at 0 and null.
    /// </summary>
    public int TotalEnergy { get; set; }
    public int TotalStamina { get; set; }
    public int AddedAttack { get; set; }
    public int AddedDefense { get; set; }
    public int AddedEnergy { get; set; }
    public int AddedStamina { get; set; }
    public bool ShouldClose { get; set; }    
    public Dictionary<string, object> AtkDefSkillsDictionary { get; set; }

    /// <summary>
    /// Clears SkillPointsChanged and the Added* counters, and takes the points and caps from the
    /// reply dictionary.
    /// </summary>
    public void ResetDataPostReallocate(Dictionary<string, object> dictionary)
    {
        this.SkillPointsChanged = false;
        this.TotalSkillPoints = GenericHelper.GetInt("i21", dictionary);
        this.AttackSkillPoints = GenericHelper.GetInt("i13", dictionary);
        this.DefenseSkillPoints = GenericHelper.GetInt("i23", dictionary);
        this.EnergySkillPoints = GenericHelper.GetInt("i76", dictionary);
        this.StaminaSkillPoints = GenericHelper.GetInt("i14", dictionary);
        this.EnergyCap = GenericHelper.GetInt("i102", dictionary);
        this.StaminaCap = GenericHelper.GetInt("i101", dictionary);
        this.AddedAttack = 0;
        this.AddedDefense = 0;
        this.AddedEnergy = 0;
        this.AddedStamina = 0;
    }

    /// <summary>
    /// Leaves TotalSkillPoints, the caps and SkillPointsChanged unchanged; only the pending and
    /// per-skill counters return to zero.
    /// </summary>
    public void ResetData()
    {
        this.AddedAttack = 0;
        this.AddedDefense = 0;
        this.AddedEnergy = 0;
        this.AddedStamina = 0;
        this.AttackSkillPoints = 0;
        this.DefenseSkillPoints = 0;
        this.EnergySkillPoints = 0;
        this.StaminaSkillPoints = 0;
    }

    /// <summary>
    /// Each get re-reads the dictionary and overwrites the backing field, so a value assigned
    /// through the setter lasts only until the next get.
    /// </summary>
    public float ServerAttackScore
    {
        get
        {
            serverAttackScore = GenericHelper.GetFloat("i3082", serverAtkDefDict);
            return serverAttackScore;
        }
        set
        {
            serverAttackScore = value;
        }
    }

    public Dictionary<string, object> ServerAtkDefDict
    {
        get
        {
            return serverAtkDefDict;
        }
        set
        {
            serverAtkDefDict = value;
        }
    }

    /// <summary>
    /// Like ServerAttackScore, but read from ServerAtkDefDict under its own key.
    /// </summary>
    public float ServerDefenseScore
    {
        get
        {
            serverDefenseScore = GenericHelper.GetFloat("i3083", ServerAtkDefDict);
            return serverDefenseScore;
        }
        set
        {
            serverDefenseScore = value;
        }
    }

    /// <summary>
    /// Re-read from ServerAtkDefDict on each get; the setter's value is overwritten at the next
    /// read.
    /// </summary>
    public float ServerAttDefDampening
    {
        get
        {
            serverAttDefDampening = GenericHelper.GetFloat("i139", ServerAtkDefDict);
            return serverAttDefDampening;
        }
        set
        {
            serverAttDefDampening = value;
        }
    }

    /// <summary>
    /// Re-read from ServerAtkDefDict on each get; the setter's value is overwritten at the next
    /// read.
    /// </summary>
    public float ServerRepMult
    {
        get
        {
            serverRepMult = GenericHelper.GetFloat("i166", ServerAtkDefDict);
            return serverRepMult;
        }
        set
        {
            serverRepMult = value;
        }
    }

    #endregion
}
