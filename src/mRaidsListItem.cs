/// <summary>
/// Data for one raid opponent row. cRaids.GenerateList fills it from a server entry, sets
/// IsAttacked to false and keys it by Name. cRaidsView.LoadRaidList copies each value into a cell,
/// and when IsAttacked is true the row's attack and scout buttons are grayed out and disabled.
/// </summary>
public class mRaidsListItem
{
	private string name;

	private int armySize;

	private int level;

	private string allianceName;

	private int honorPointsGain;

	private int honorPointsLoss;

	private bool isAttacked;

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public int ArmySize
	{
		get
		{
			return this.armySize;
		}
		set
		{
			this.armySize = value;
		}
	}

	public int Level
	{
		get
		{
			return this.level;
		}
		set
		{
			this.level = value;
		}
	}

	public string AllianceName
	{
		get
		{
			return this.allianceName;
		}
		set
		{
			this.allianceName = value;
		}
	}

	public int HonorPointsGain
	{
		get
		{
			return this.honorPointsGain;
		}
		set
		{
			this.honorPointsGain = value;
		}
	}

	public int HonorPointsLoss
	{
		get
		{
			return this.honorPointsLoss;
		}
		set
		{
			this.honorPointsLoss = value;
		}
	}

	public bool IsAttacked
	{
		get
		{
			return this.isAttacked;
		}
		set
		{
			this.isAttacked = value;
		}
	}
}
