/// <summary>
/// The kinds of denizen; each is a key of every kDenizen table. The game's own kinds cannot be
/// read from the code, so this holds the plainest set the spawner needs: one kind that walks
/// (ground grid) and one that flies (flight grid), since every dominion must offer a type of
/// each kind it spawns.
/// </summary>
public enum DenizenType
{
    Walker,
    Flyer
}
