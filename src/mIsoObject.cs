/// <summary>
/// Item type codes of iso objects, as the base market compares them.
/// </summary>
public class mIsoObject
{
	public class ItemTypes
	{
		public const int farmPlot = (int)eCoreItemType.FARM_PLOT;
	}
}
