using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data tables for the denizens, each keyed by DenizenType (DOMINIONS by Dominion). Every type
/// needs a row in every DenizenType table, or the spawner's lookup throws.
/// The art is not in the code: the collection, library and clip names and the numbers below are
/// the plainest that let cDenizenMap and Denizen run, not the game's own.
/// </summary>
public static class kDenizen
{
    /// <summary>
    /// Rows of {minLevel, maxLevel, ground count, flying count}, inclusive; the last matching row
    /// wins. The counts are not in the code: a few denizens, growing with the player's level,
    /// with every level from 1 up covered.
    /// </summary>
    public static readonly int[,] LEVEL_DENIZEN_COUNT = new int[,]
    {
        { 1, 9, 3, 1 },
        { 10, 29, 4, 2 },
        { 30, int.MaxValue, 5, 2 }
    };

    /// <summary>
    /// The types living in each dominion, with their occurrence (not read by the spawner, which
    /// picks evenly). Every dominion holds one ground and one flying type, so either kind can
    /// spawn anywhere.
    /// </summary>
    public static readonly Dictionary<Dominion, Dictionary<DenizenType, float>> DOMINIONS =
        new Dictionary<Dominion, Dictionary<DenizenType, float>>()
        {
            { Dominion.Fairwood, new Dictionary<DenizenType, float>() { { DenizenType.Walker, 1f }, { DenizenType.Flyer, 1f } } },
            { Dominion.AldshoreSprings, new Dictionary<DenizenType, float>() { { DenizenType.Walker, 1f }, { DenizenType.Flyer, 1f } } },
            { Dominion.NewcrestCity, new Dictionary<DenizenType, float>() { { DenizenType.Walker, 1f }, { DenizenType.Flyer, 1f } } },
            { Dominion.StonelandOutpost, new Dictionary<DenizenType, float>() { { DenizenType.Walker, 1f }, { DenizenType.Flyer, 1f } } },
            { Dominion.Wintermoth, new Dictionary<DenizenType, float>() { { DenizenType.Walker, 1f }, { DenizenType.Flyer, 1f } } }
        };

    /// <summary>
    /// Sprite collection, animation library (a Resources path) and the clip of each state. The
    /// clips are named after the DenizenState they play, with no flips: each direction has its
    /// own clip.
    /// </summary>
    public static readonly Dictionary<DenizenType, DenizenAnimation> DENIZEN_ANIMATIONS =
        new Dictionary<DenizenType, DenizenAnimation>()
        {
            { DenizenType.Walker, new DenizenAnimation("Denizens", "Denizens/WalkerAnimation", "Idle",
                "MoveUpLeft", false, "MoveDownLeft", false, "MoveDownRight", false, "MoveUpRight", false) },
            { DenizenType.Flyer, new DenizenAnimation("Denizens", "Denizens/FlyerAnimation", "Idle",
                "MoveUpLeft", false, "MoveDownLeft", false, "MoveDownRight", false, "MoveUpRight", false) }
        };

    /// <summary>
    /// The tk2d animation library of each type, loaded once from the path in DENIZEN_ANIMATIONS.
    /// Declared after DENIZEN_ANIMATIONS, which it reads when the class is first used.
    /// </summary>
    public static readonly Dictionary<DenizenType, tk2dSpriteAnimation> DENIZEN_ANIMATION_LIBRARIES = LoadAnimationLibraries();

    public static readonly Dictionary<DenizenType, bool> DENIZEN_HAS_FLIGHT = new Dictionary<DenizenType, bool>()
    {
        { DenizenType.Walker, false },
        { DenizenType.Flyer, true }
    };

    /// <summary>
    /// The spawner draws a shadow for both kinds: squashed flat for walkers, under the body for
    /// flyers.
    /// </summary>
    public static readonly Dictionary<DenizenType, bool> DENIZEN_HAS_SHADOW = new Dictionary<DenizenType, bool>()
    {
        { DenizenType.Walker, true },
        { DenizenType.Flyer, true }
    };

    /// <summary>
    /// One scale is picked at random per spawn. Full size only.
    /// </summary>
    public static readonly Dictionary<DenizenType, float[]> DENIZEN_SCALES = new Dictionary<DenizenType, float[]>()
    {
        { DenizenType.Walker, new float[] { 1f } },
        { DenizenType.Flyer, new float[] { 1f } }
    };

    /// <summary>
    /// Height of the body above its tile, in map units. Walkers stand on the tile; flyers hover
    /// one tile height (twice IsoMapDefinition.MAP_TILE_Y_OFFSET) above their shadow.
    /// </summary>
    public static readonly Dictionary<DenizenType, float> DENIZEN_HEIGHT_OFFSETS = new Dictionary<DenizenType, float>()
    {
        { DenizenType.Walker, 0f },
        { DenizenType.Flyer, 36f }
    };

    /// <summary>
    /// Seconds to cross one tile; 0.5 is the example Denizen.MoveToTile gives.
    /// </summary>
    public static readonly Dictionary<DenizenType, float> DENIZEN_TILE_MOVEMENT_TIMES = new Dictionary<DenizenType, float>()
    {
        { DenizenType.Walker, .5f },
        { DenizenType.Flyer, .5f }
    };

    private static Dictionary<DenizenType, tk2dSpriteAnimation> LoadAnimationLibraries()
    {
        Dictionary<DenizenType, tk2dSpriteAnimation> libraries = new Dictionary<DenizenType, tk2dSpriteAnimation>();
        foreach (KeyValuePair<DenizenType, DenizenAnimation> pair in DENIZEN_ANIMATIONS)
            libraries.Add(pair.Key, Resources.Load(pair.Value.animationLibrary, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation);

        return libraries;
    }
}
