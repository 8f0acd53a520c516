// Stand-in game server: what the server keeps of one player, made when the device registers (rd).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServerStandIn
{
	public class PlayerState
	{
		/// <summary>The player's id (the client's UniqueId, "i29").</summary>
		public string Uid;
		/// <summary>The id the server gave the device ("i3308"); the connection must bring it back.</summary>
		public string DeviceId;
		/// <summary>The device's own identifier, sent when it registered.</summary>
		public string DeviceKey;
		/// <summary>The session of the last connection ("i3312"); every later request carries it.</summary>
		public string SessionId;

		/// <summary>The player's block ("i4"): the stats by their keys ("i22" gold, "i17" gems, "i28" level, ...).</summary>
		public Dictionary<string, object> Stats = new Dictionary<string, object>();
		/// <summary>The kingdom ("i62"): instance id -> entry ("i57" item, "i67" count, "x", "y", ...).</summary>
		public Dictionary<string, Dictionary<string, object>> Inventory = new Dictionary<string, Dictionary<string, object>>();
		/// <summary>The heroes ("i3160"): hero instance id -> hero ("i57" hero item, "i28" level, ...).</summary>
		public Dictionary<string, Dictionary<string, object>> Heroes = new Dictionary<string, Dictionary<string, object>>();
		/// <summary>The champions ("i2007"): slot key ("i2001" to "i2005") -> hero instance id.</summary>
		public Dictionary<string, object> Champions = new Dictionary<string, object>();
		/// <summary>The goals: goal id -> "i331" progress, "i332" "5002" when done.</summary>
		public Dictionary<string, Dictionary<string, object>> Goals = new Dictionary<string, Dictionary<string, object>>();
		/// <summary>Anything else a request keeps for the player, by the request's own name.</summary>
		public Dictionary<string, object> Extra = new Dictionary<string, object>();

		/// <summary>Server time up to which energy, stamina and health have regenerated.</summary>
		public long RegenTime;
		/// <summary>The day (yyyy-MM-dd, UTC) of the last daily bonus, and how many days in a row it came.</summary>
		public string BonusDay;
		public int BonusStreak;
		/// <summary>How many world chat messages the player has been sent.</summary>
		public int ChatCursor;
		/// <summary>The last instance or transaction number given out.</summary>
		public long LastId;

		public long Stat(string key) =>
			Stats.TryGetValue(key, out object v) && v != null ? Convert.ToInt64(v, CultureInfo.InvariantCulture) : 0;

		public void SetStat(string key, long value) => Stats[key] = value;

		public void AddStat(string key, long delta) => Stats[key] = Stat(key) + delta;

		public string Name => Convert.ToString(Stats.TryGetValue("i31", out object n) ? n : "", CultureInfo.InvariantCulture);

		/// <summary>A new id for an item instance, a hero or a transaction of this player.</summary>
		public string NewId(string prefix) => prefix + Uid + "_" + (++LastId).ToString(CultureInfo.InvariantCulture);
	}
}
