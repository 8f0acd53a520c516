/// <summary>
/// The sprite of an object on the iso map.
/// </summary>
public class IsoSprite : CCSprite
{
}
