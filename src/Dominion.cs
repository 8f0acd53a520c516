/// <summary>
/// The player's regions, cast from GameData.CurrentRegion (0 is the base region). The order is
/// that of the region backgrounds in IsoMapDefinition and the themes in IsoViewProps: 1 springs,
/// 2 city, 3 outpost, 4 snow.
/// </summary>
public enum Dominion
{
    Fairwood = 0,
    AldshoreSprings = 1,
    NewcrestCity = 2,
    StonelandOutpost = 3,
    Wintermoth = 4
}
