using UnityEngine;

/// <summary>
/// Player Stats Script
/// </summary>
public class rplayerStatsHeroesDialog : MonoBehaviour {

    #region Fields

    /// <summary>
    /// Only the animation that matches the player's gender is activated, by AnimateCharacter.
    /// </summary>
    public GameObject FemaleAnim;
    public GameObject MaleAnim;

    #endregion 
}
