using System.Collections.Generic;

/// <summary>
/// Data shown by the level up dialog for one level change.
/// </summary>
public class mLevelUpViewData
{
    public int playerLevel; // Default 0
    public int gemsCount; // Default 0
    public int skillPointsCount; // Default 0
    public List<mIsoObjectExt> unlockedItems; // Default null. New objects that were unlocked by this level change. These are required for showing their image to the user

}
