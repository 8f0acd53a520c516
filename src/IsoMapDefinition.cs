/*
 * Holds shared static constants for isometric maps, such as size and scale limits, map ids and
 * prefixes, background paths, tile offsets and A* costs, plus per-instance map settings.
 * Construction runs init, which derives the zoom range from the screen size and the world
 * background's collider size. Both init and initWithFile read gState.world.background, so that
 * object must exist with a BoxCollider before either is called.
 */
using UnityEngine;

/**
 * This class includes definitions related to iso map,
 * */
public class IsoMapDefinition
{
    public static int MAP_DEFAULT_SIZE = 20;
    /// <summary>
    /// Copies MAP_DEFAULT_SIZE once, when the statics are set up, so a later change to
    /// MAP_DEFAULT_SIZE does not update this minimum.
    /// </summary>
    public static int MAP_SIZE_MIN = MAP_DEFAULT_SIZE;
    public static int MAP_SIZE_MAX = 35;
    public static float MAP_SCALE_DEFAULT = 1.1f;
    public static float MAP_SCALE_MIN = 0.4f;
    public static float MAP_SCALE_MAX = 2.1f;
    public static int TOTAL_MAP_COUNT = 6;
    public static string MAP_FOREST_PREFIX = "forest_0";
    public static string MAP_DESERT_PREFIX = "desert_0";
    public static string MAP_ICE_PREFIX = "ice_0";
    public static string MAP_ICEFOREST_PREFIX = "iceforest_0";
    public static string MAP_ISLAND_PREFIX = "island_0";
    public static string MAP_DRILL_PREFIX = "drill_0";

    public static int MAP_ID_NORMAL = 0;
    public static int MAP_ID_DESERT_1 = 3;
    public static int MAP_ID_DESERT_2 = 4;
    public static int MAP_ID_ICE_1 = 5;
    public static int MAP_ID_ICE_2 = 6;
    public static int MAP_ID_ISLAND_1 = 7;
    public static int MAP_ID_ISLAND_2 = 8;
    public static int MAP_ID_ICE_FOREST = 9;
    public static int MAP_ID_DRILL = 10;

    public static string MAP_BACKGROUND_FILE_NAME = "Backgrounds&Border/backGround_fairwood";
    public static string MAP_BACKGROUND_FILE_NAME_REGION1 = "Backgrounds&Border/backGround_aldoshore-springs";
    public static string MAP_BACKGROUND_FILE_NAME_REGION2 = "Backgrounds&Border/backGround_newcrest-city";
    public static string MAP_BACKGROUND_FILE_NAME_REGION3 = "Backgrounds&Border/backGround_stoneland-outpost";
    public static string MAP_BACKGROUND_FILE_NAME_REGION4 = "Backgrounds&Border/backGround_wintermoth";


    public static int MAP_TILE_X_OFFSET = 30;
    public static int MAP_TILE_Y_OFFSET = 18;

    public static int AStar_Offset_X = 0;
    public static int AStar_Offset_Y = 0;
    /// <summary>
    /// The costs of 14 diagonal and 10 straight keep roughly the square-root-of-two ratio between
    /// moves while staying whole numbers.
    /// </summary>
    public static int AStar_DIAGONAL_MOVE_COST = 14;
    public static int AStar_STRAIGHT_MOVE_COST = 10;
    public static int AStar_MOVING_AWAY_PENALTY = 10;

    public static int MAP_H_MARGIN = 800;
    public static int MAP_V_MARGIN = 800;

    public static int XVALUE_FOR_MAX_Z = -900;
    public static int YVALUE_FOR_MAX_Z = -900;

    public static int GRID_NOMRAL_ASTAR = 0;
    public static int GRID_TIER_ONE_ASTAR = 1;

    public static int TIER_ONE_SINGLE_SEGMENT_SIZE = 4;

    public IsoMapDefinition()
    {
        init();
    }

    public int mapSize
    {
        get; set;
    }

    public float minScale
    {
        get; set;
    }

    public float maxScale
    {
        get; set;
    }

    public bool foreignMap
    {
        get; set;
    }

    public int mapRegion
    {
        get; set;
    }

    public bool isIPad
    {
        get; set;
    }

    public int contractMapId
    {
        get; set;
    }

    /// <summary>
    /// Resets every instance property to its default, so calling it again discards any earlier
    /// foreignMap, region or contract id.
    /// </summary>
    public void init()
    {
        foreignMap = false;
        float width = Screen.width;
        float height = Screen.height;
        // Unity's GetComponent returns null when there is no BoxCollider, so reading size would
        // then throw a NullReferenceException.
        float theOrginWidth = gState.world.background.GetComponent<BoxCollider>().size.x;
        float theOrginHeight = gState.world.background.GetComponent<BoxCollider>().size.y;
        // Takes the larger of the width and height ratios so the scaled background covers the
        // whole screen. For example, a 1024x768 screen and a 2048x1024 collider give 0.5 and 0.75,
        // so minScale is 0.75 and maxScale is 2.75.
        minScale = width / theOrginWidth > height / theOrginHeight ? width / theOrginWidth : height / theOrginHeight;
        maxScale = this.minScale + 2.0f;

        mapRegion = 0;
        mapSize = MAP_DEFAULT_SIZE;

        isIPad = false;
        contractMapId = 0;
    }

    /// <summary>
    /// Unlike init, this leaves mapRegion and contractMapId unchanged, and it sets foreignMap from
    /// the argument.
    /// </summary>
    public void initWithFile(bool theForeignMap, bool theIsIPAD)
    {
        isIPad = false;
        float width = Screen.width;
        float height = Screen.height;
        float theOrginWidth = gState.world.background.GetComponent<BoxCollider>().size.x;
        float theOrginHeight = gState.world.background.GetComponent<BoxCollider>().size.y;
        minScale = width / theOrginWidth > height / theOrginHeight ? width / theOrginWidth : height / theOrginHeight;

        maxScale = this.minScale + 2.0f;
        foreignMap = theForeignMap;
        mapSize = MAP_DEFAULT_SIZE;
    }
}
