// Stand-in game server: the kingdom's requests (buy, sell, move, store, restore, income, level up, heroes, visits).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServerStandIn
{
	/// <summary>
	/// What the player does with the kingdom: buying from the markets (dp/f) and the heroes (dph/f), selling (ds/f),
	/// the map's edits (ed/f), storing and restoring (st/f, ust/f), a building's income (cp/f), the level up (lu/f),
	/// the refills (um103/f with an energy potion, stm/f, boosts/buy_and_refil) and another player's kingdom (vu/f).
	/// Prices, rewards and sizes are the catalogue's; the transaction id of a request comes back in "i55".
	/// </summary>
	public static class KingdomRequests
	{
		public static void Register(GameServer server)
		{
			server.Route("GET", "dp/f/{uid}/{itemId}/{x}/{y}/{flip}/{tranId}/{count}/{stack}/{regionId}/{vault}/{vehicleId}", Purchase);
			server.Route("GET", "dph/f/{uid}/{itemId}/{quantity}", PurchaseHero);
			server.Route("GET", "ds/f/{uid}/{instanceId}/{tranId}/{count}/{stack}", Sell);
			server.Route("POST", "ed/f/{uid}", Edit);
			server.Route("GET", "st/f/{uid}/{instanceId}/{tranId}", Store);
			server.Route("GET", "ust/f/{uid}/{instanceId}/{x}/{y}/{flip}/{regionId}/{tranId}", Restore);
			server.Route("GET", "cp/f/{uid}/{instanceId}/{tranId}", CollectIncome);
			server.Route("GET", "lu/f/{uid}", LevelUp);
			server.Route("GET", "stm/f/{uid}/{itemId}/{instanceId}/{none}", StaminaRefill);
			server.Route("GET", "boosts/buy_and_refil/{uid}/{itemId}", BuyAndRefill);
			server.Route("GET", "vu/f/{uid}/{userName}", VisitPlayer);
		}

		#region Helpers other requests use

		/// <summary>The stats as cData.UpdateUserData reads them (the "i66" or "i4" of a reply).</summary>
		public static Dictionary<string, object> UserData(PlayerState player) => new Dictionary<string, object>(player.Stats);

		/// <summary>
		/// Takes a price from the player: gems when the price is in gems, else gold, from the vault when asked.
		/// False, and nothing taken, when the player has not enough.
		/// </summary>
		public static bool Pay(PlayerState player, long gold, long gems, bool fromVault = false)
		{
			string goldKey = fromVault ? "i172" : "i22";
			if (player.Stat(goldKey) < gold || player.Stat("i17") < gems) return false;
			player.AddStat(goldKey, -gold);
			player.AddStat("i17", -gems);
			return true;
		}

		/// <summary>The entry of the player's kingdom holding a counted item (a weapon, an armour, a boost), or null.</summary>
		public static string StackOf(PlayerState player, string itemId) =>
			player.Inventory.Where(e => Convert.ToString(e.Value["i57"], CultureInfo.InvariantCulture) == itemId).Select(e => e.Key).FirstOrDefault();

		public static long Count(Dictionary<string, object> entry) => Convert.ToInt64(entry["i67"], CultureInfo.InvariantCulture);

		public static bool Stackable(int itemType) => itemType == 6 || itemType == 7 || itemType == 12 || itemType == 21;

		/// <summary>
		/// The attack ("i3333") and defence ("i3334") scores: each soldier carries one weapon and one armour, the strongest
		/// first, and the scores are what the carried ones add up to.
		/// </summary>
		public static void ArmyScores(Catalog catalog, PlayerState player)
		{
			long attack = 0, defence = 0;
			foreach (int itemType in new[] { 6, 7 })
			{
				var carried = player.Inventory.Values
					.Where(e => catalog.Int(Convert.ToString(e["i57"], CultureInfo.InvariantCulture), "itemType") == itemType)
					.SelectMany(e => Enumerable.Repeat(Convert.ToString(e["i57"], CultureInfo.InvariantCulture), (int)Count(e)))
					.OrderByDescending(i => Math.Max(0, catalog.Int(i, "attack")) + Math.Max(0, catalog.Int(i, "defense")))
					.Take((int)player.Stat("i15")).ToList();
				attack += carried.Sum(i => (long)Math.Max(0, catalog.Int(i, "attack")));
				defence += carried.Sum(i => (long)Math.Max(0, catalog.Int(i, "defense")));
			}
			player.SetStat("i3333", attack);
			player.SetStat("i3334", defence);
		}

		/// <summary>
		/// The army capacity ("i349"): what the armyCapacity of the buildings standing on the player's map adds up to
		/// (a stored one holds no soldiers).
		/// </summary>
		public static void ArmyCapacity(Catalog catalog, PlayerState player)
		{
			player.SetStat("i349", player.Inventory.Values
				.Where(e => e.ContainsKey("x") && !(e.TryGetValue("isStored", out object stored) && stored is bool s && s))
				.Sum(e => (long)Math.Max(0, catalog.Int(Convert.ToString(e["i57"], CultureInfo.InvariantCulture), "armyCapacity"))));
		}

		static long Long(string value) =>
			double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (long)Math.Round(d) : 0;

		/// <summary>A transaction's reply: its id ("i55") and the player's stats ("i66").</summary>
		static Dictionary<string, object> Done(Request request, PlayerState player) =>
			new Dictionary<string, object> { { "i55", request.Int("tranId") }, { "i66", UserData(player) } };

		#endregion

		/// <summary>
		/// dp/f: buys count of an item at its catalogue price ("i161" "5002" when the player cannot pay). A counted item
		/// adds to its stack and soldiers to the army; a vehicle adds to the stack named, or starts one; anything else is
		/// a new instance where the client placed it. The reply names the instance ("i58"), its time ("i59") and count ("i67").
		/// </summary>
		static Dictionary<string, object> Purchase(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string itemId = request["itemId"];
			Catalog catalog = server.Catalog;
			if (catalog[itemId] == null) return GameServer.Error("E-45");
			int itemType = catalog.Int(itemId, "itemType");
			long count = Math.Max(1, request.Int("count"));
			long gold = Math.Max(0, catalog.Int(itemId, "coins")) * count;
			long gems = Math.Max(0, catalog.Int(itemId, "diamonds")) * count;
			if (itemType == 21) gold = player.Stat("i199") * count;
			Dictionary<string, object> reply = Done(request, player);
			if (!Pay(player, gold, gems, request["vault"] == "1"))
			{
				reply["i161"] = "5002";
				reply["i66"] = UserData(player);
				return reply;
			}
			player.AddStat("i34", Math.Max(0, catalog.Int(itemId, "experience")) * count);
			Goals.Bought(server, player, itemId);

			string instanceId;
			long owned;
			if (itemType == 21)
			{
				player.AddStat("i15", count);
				instanceId = "army";
				owned = player.Stat("i15");
			}
			else if (Stackable(itemType) || itemType == 20)
			{
				instanceId = itemType == 20 ? (request["vehicleId"] != "5010" ? request["vehicleId"] : null) : StackOf(player, itemId);
				if (instanceId == null || !player.Inventory.ContainsKey(instanceId))
					instanceId = StartRequests.AddToKingdom(server, player, itemId, -1, -1, 0);
				Dictionary<string, object> stack = player.Inventory[instanceId];
				stack.Remove("x");
				stack.Remove("y");
				stack["i67"] = Count(stack) + count;
				owned = Count(stack);
			}
			else
			{
				instanceId = StartRequests.AddToKingdom(server, player, itemId, (int)Long(request["x"]), (int)Long(request["y"]));
				Dictionary<string, object> entry = player.Inventory[instanceId];
				entry["flipped"] = request["flip"] == "1";
				entry["regionId"] = Long(request["regionId"]);
				if (itemType == 11 || itemType == 43)
				{
					// An expansion or a region is owned, not placed.
					entry.Remove("x");
					entry.Remove("y");
				}
				owned = 1;
			}
			ArmyScores(catalog, player);
			ArmyCapacity(catalog, player);
			reply["i161"] = "5003";
			reply["i58"] = instanceId;
			reply["i59"] = server.Now;
			reply["i67"] = owned;
			reply["i66"] = UserData(player);
			return reply;
		}

		/// <summary>A new hero of a hero item, level 1, as mHero reads it ("i57" its item, "i28" level, attack, defence, ...).</summary>
		public static Dictionary<string, object> NewHero(Catalog catalog, string heroItemId)
		{
			long attack = catalog.Int(heroItemId, "attack"), defense = catalog.Int(heroItemId, "defense");
			return new Dictionary<string, object>
			{
				{ "i57", heroItemId }, { "i28", 1L }, { "i34", 0L }, { "i137", attack }, { "i138", defense },
				{ "i168", attack }, { "i169", defense }, { "i3161", 1L }, { "i3162", 0L }
			};
		}

		/// <summary>dph/f: buys a hero for its gems, up to its most owned; the new hero comes in "i3160", the stats in "i66".</summary>
		static Dictionary<string, object> PurchaseHero(Request request)
		{
			PlayerState player = request.Player;
			Catalog catalog = request.Server.Catalog;
			string itemId = request["itemId"];
			long owned = player.Heroes.Values.Count(h => Convert.ToString(h["i57"], CultureInfo.InvariantCulture) == itemId);
			if (catalog.Int(itemId, "itemType") != 39 || (catalog.Int(itemId, "maxCount") > 0 && owned >= catalog.Int(itemId, "maxCount"))
				|| !Pay(player, 0, Math.Max(0, catalog.Int(itemId, "diamonds"))))
				return GameServer.Error("E-45");
			string heroId = player.NewId("H");
			player.Heroes[heroId] = NewHero(catalog, itemId);
			return new Dictionary<string, object>
			{
				{ "i3160", new Dictionary<string, object> { { heroId, player.Heroes[heroId] } } },
				{ "i66", UserData(player) }
			};
		}

		/// <summary>
		/// ds/f: sells count of an instance (of a stack, or the instance itself) for the catalogue price times the sell
		/// ratio; gem items at the gem-to-gold rate. The reply has the count left ("i67").
		/// </summary>
		static Dictionary<string, object> Sell(Request request)
		{
			PlayerState player = request.Player;
			Catalog catalog = request.Server.Catalog;
			if (!player.Inventory.TryGetValue(request["instanceId"], out Dictionary<string, object> entry)) return GameServer.Error("E-3");
			string itemId = Convert.ToString(entry["i57"], CultureInfo.InvariantCulture);
			long count = Math.Min(Math.Max(1, request.Int("count")), Math.Max(1, Count(entry)));
			long price = Math.Max(0, catalog.Int(itemId, "coins")) + Math.Max(0, catalog.Int(itemId, "diamonds")) * StartRequests.GemToGold;
			player.AddStat("i22", price * count * StartRequests.SellRatio / 100);
			long left = Math.Max(0, Count(entry) - count);
			if (left == 0) player.Inventory.Remove(request["instanceId"]);
			else entry["i67"] = left;
			ArmyScores(catalog, player);
			ArmyCapacity(catalog, player);
			Dictionary<string, object> reply = Done(request, player);
			reply["i67"] = left;
			return reply;
		}

		/// <summary>ed/f: the moved and turned objects ("edits": instance id -> x, y, flipped, regionId) stand where they were put.</summary>
		static Dictionary<string, object> Edit(Request request)
		{
			PlayerState player = request.Player;
			using JsonDocument edits = JsonDocument.Parse(request["edits"] ?? "{}");
			foreach (JsonProperty edit in edits.RootElement.EnumerateObject())
			{
				if (!player.Inventory.TryGetValue(edit.Name, out Dictionary<string, object> entry)) continue;
				foreach (string key in new[] { "x", "y", "regionId" })
					if (edit.Value.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number) entry[key] = (long)Math.Round(v.GetDouble());
				if (edit.Value.TryGetProperty("flipped", out JsonElement f))
					entry["flipped"] = f.ValueKind == JsonValueKind.True || (f.ValueKind == JsonValueKind.Number && f.GetDouble() != 0);
			}
			return new Dictionary<string, object>();
		}

		/// <summary>st/f: the instance goes into storage (the poll brings the army capacity it leaves).</summary>
		static Dictionary<string, object> Store(Request request)
		{
			if (!request.Player.Inventory.TryGetValue(request["instanceId"], out Dictionary<string, object> entry)) return GameServer.Error("E-3");
			entry["isStored"] = true;
			ArmyCapacity(request.Server.Catalog, request.Player);
			return new Dictionary<string, object> { { "i55", request.Int("tranId") } };
		}

		/// <summary>ust/f: the stored instance stands on the map again, where the client put it.</summary>
		static Dictionary<string, object> Restore(Request request)
		{
			if (!request.Player.Inventory.TryGetValue(request["instanceId"], out Dictionary<string, object> entry)) return GameServer.Error("E-3");
			entry["isStored"] = false;
			entry["x"] = Long(request["x"]);
			entry["y"] = Long(request["y"]);
			entry["flipped"] = request["flip"] == "1";
			entry["regionId"] = Long(request["regionId"]);
			ArmyCapacity(request.Server.Catalog, request.Player);
			return new Dictionary<string, object> { { "i55", request.Int("tranId") } };
		}

		/// <summary>cp/f: a building whose time has come pays its income ("i22" the gold earned) and starts again.</summary>
		static Dictionary<string, object> CollectIncome(Request request)
		{
			PlayerState player = request.Player;
			Catalog catalog = request.Server.Catalog;
			if (!player.Inventory.TryGetValue(request["instanceId"], out Dictionary<string, object> entry)) return GameServer.Error("E-3");
			string itemId = Convert.ToString(entry["i57"], CultureInfo.InvariantCulture);
			long since = Convert.ToInt64(entry["timeStamp"], CultureInfo.InvariantCulture);
			long earned = request.Now - since >= catalog.Int(itemId, "maturityTime") ? Math.Max(0, catalog.Int(itemId, "income")) : 0;
			if (earned > 0)
			{
				player.AddStat("i22", earned);
				entry["timeStamp"] = request.Now;
			}
			Dictionary<string, object> reply = Done(request, player);
			reply["i22"] = earned;
			return reply;
		}

		/// <summary>Farm plots a player of a level may have.</summary>
		public static long FarmPlotLimit(long level) => 8 + 4 * level;

		/// <summary>
		/// lu/f: the player rises to the level the experience reached, with 2 gems and 5 skill points a level and full
		/// energy and stamina; the reply brings the new level's experience bounds and limits.
		/// </summary>
		static Dictionary<string, object> LevelUp(Request request)
		{
			PlayerState player = request.Player;
			while (player.Stat("i34") >= StartRequests.ExperienceForLevel(player.Stat("i28") + 1))
			{
				player.AddStat("i28", 1);
				player.AddStat("i17", 2);
				player.AddStat("i21", 5);
				player.SetStat("i99", player.Stat("i102"));
				player.SetStat("i16", player.Stat("i101"));
			}
			long level = player.Stat("i28");
			return new Dictionary<string, object>
			{
				{ "i4", UserData(player) },
				{ "i32", StartRequests.ExperienceForLevel(level) }, { "i33", StartRequests.ExperienceForLevel(level + 1) },
				{ "i314", 100 * level },                     // smallest bounty
				{ "i199", player.Stat("i199") },
				{ "i183", FarmPlotLimit(level) }, { "i184", level + 1 }
			};
		}

		/// <summary>
		/// A potion of the player's drunk: the stat it refills ("i99" energy or "i16" stamina) rises by the potion's
		/// quantity up to its cap, as the refill dialog tells, and the stack has one less ("i67" the count left). False
		/// when the player has none.
		/// </summary>
		public static bool Drink(Catalog catalog, PlayerState player, string itemId, string stat, string cap, out long left)
		{
			left = 0;
			string stackId = StackOf(player, itemId);
			if (stackId == null || Count(player.Inventory[stackId]) <= 0) return false;
			Dictionary<string, object> stack = player.Inventory[stackId];
			stack["i67"] = left = Count(stack) - 1;
			player.SetStat(stat, Math.Min(player.Stat(cap), player.Stat(stat) + Math.Max(1, catalog.Int(itemId, "quantity"))));
			return true;
		}

		/// <summary>stm/f: a stamina potion of the player's refills the stamina.</summary>
		static Dictionary<string, object> StaminaRefill(Request request)
		{
			PlayerState player = request.Player;
			StartRequests.Regenerate(request.Server, player);
			if (!Drink(request.Server.Catalog, player, request["itemId"], "i16", "i101", out long left)) return GameServer.Error("E-45");
			return new Dictionary<string, object> { { "i4", UserData(player) }, { "i67", left } };
		}

		/// <summary>
		/// boosts/buy_and_refil: buys a pack of potions (the item's count) for its gems and drinks one at once ("i185"
		/// 4 for stamina, else energy; "i58" the stack, "i67" its count).
		/// </summary>
		static Dictionary<string, object> BuyAndRefill(Request request)
		{
			PlayerState player = request.Player;
			Catalog catalog = request.Server.Catalog;
			string itemId = request["itemId"];
			StartRequests.Regenerate(request.Server, player);
			if (!Pay(player, Math.Max(0, catalog.Int(itemId, "coins")), Math.Max(0, catalog.Int(itemId, "diamonds")))) return GameServer.Error("E-45");
			long boostCode = catalog.Int(itemId, "boostCode");
			string stackId = StackOf(player, itemId) ?? StartRequests.AddToKingdom(request.Server, player, itemId, -1, -1, 0);
			player.Inventory[stackId].Remove("x");
			player.Inventory[stackId].Remove("y");
			player.Inventory[stackId]["i67"] = Count(player.Inventory[stackId]) + Math.Max(1, catalog.Int(itemId, "boostCount"));
			if (boostCode == 4) Drink(catalog, player, itemId, "i16", "i101", out _);
			else Drink(catalog, player, itemId, "i99", "i102", out _);
			return new Dictionary<string, object>
			{
				{ "i4", UserData(player) }, { "i185", boostCode }, { "i58", stackId }, { "i67", Count(player.Inventory[stackId]) }
			};
		}

		/// <summary>
		/// vu/f: another player's kingdom, found by name: their stats ("i4", with the alliance and honour keys the spy
		/// view reads), kingdom ("i62"), heroes ("i3160") and champions by slot ("i2007").
		/// </summary>
		static Dictionary<string, object> VisitPlayer(Request request)
		{
			PlayerState other = request.Server.PlayerNamed(request["userName"]);
			if (other == null) return GameServer.Error("E-3");
			ArmyCapacity(request.Server.Catalog, other);
			Dictionary<string, object> block = UserData(other);
			foreach (string key in new[] { "i452" }) if (!block.ContainsKey(key)) block[key] = "";
			block["i3283"] = BattleRequests.HonourGain(request.Player, other);
			block["i3284"] = BattleRequests.HonourLoss;
			return new Dictionary<string, object> { { "i4", block }, { "i62", other.Inventory }, { "i3160", other.Heroes }, { "i2007", other.Champions } };
		}
	}
}
