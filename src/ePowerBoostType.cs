/// <summary>
/// Boost codes ("boostCode") of boost items.
/// </summary>
public enum ePowerBoostType
{
	ReGrowth = 2,
	ENERGY = 3,
	STAMINA = 4
}
