// Stand-in game server: the altar of heroes (champions, summoning, enhancement, evolution) and an opponent's champions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServerStandIn
{
	/// <summary>
	/// A hero ("i57" its catalogue hero) has a level ("i28") and the experience toward the next one ("i34"), which the
	/// settings' table ("i642") sets per level; its attack and defence ("i137", "i138") grow a tenth of its base ("i168",
	/// "i169") a level, up to its evolution's "maxLevel". Evolving with a copy of the same hero adds an evolution
	/// ("i3161"), half again to the base, and starts the levels again. The five champion slots ("i2001" to "i2005")
	/// each hold one hero.
	/// </summary>
	public static class HeroRequests
	{
		const string Slots = "i2001 i2002 i2003 i2004 i2005";
		const int CrateType = 41, SummonCrate = 1;
		/// <summary>The experience a feeder gives, a level and a grade.</summary>
		const long FeederExperience = 50;

		static readonly Random Dice = new Random();

		public static void Register(GameServer server)
		{
			server.Route("GET", "altar_of_heroes/assign_champion/{uid}/{slot}/{heroId}", AssignChampion);
			server.Route("GET", "altar_of_heroes/summon/{uid}/{crateId}", Summon);
			server.Route("POST", "hero_enhancement/enhance/{uid}/{heroId}/{vault}", Enhance);
			server.Route("GET", "altar_of_heroes/evolve/{uid}/{heroId}/{feederId}/{vault}", Evolve);
			server.Route("POST", "opponent/opponent_champions/", OpponentChampions);
		}

		static long Long(object v) => Convert.ToInt64(v, CultureInfo.InvariantCulture);

		static Dictionary<string, object> Copy(Dictionary<string, object> hero) => new Dictionary<string, object>(hero);

		/// <summary>The champions by slot with each hero itself (the opponent's and the battle's form).</summary>
		public static Dictionary<string, object> ChampionHeroes(PlayerState player) =>
			player.Champions.Where(c => c.Value != null && player.Heroes.ContainsKey(Convert.ToString(c.Value, CultureInfo.InvariantCulture)))
				.ToDictionary(c => c.Key, c => (object)player.Heroes[Convert.ToString(c.Value, CultureInfo.InvariantCulture)]);

		/// <summary>A hero's level: its attack and defence from its base.</summary>
		static void SetLevel(Dictionary<string, object> hero, long level)
		{
			hero["i28"] = level;
			hero["i137"] = Long(hero["i168"]) + Long(hero["i168"]) * (level - 1) / 10;
			hero["i138"] = Long(hero["i169"]) + Long(hero["i169"]) * (level - 1) / 10;
		}

		static Dictionary<string, object> Evolution(Catalog catalog, Dictionary<string, object> hero, long evolution)
		{
			var evolutions = catalog[Convert.ToString(hero["i57"], CultureInfo.InvariantCulture)]?["evolutions"] as List<object>;
			return evolutions != null && evolution >= 1 && evolution <= evolutions.Count ? evolutions[(int)evolution - 1] as Dictionary<string, object> : null;
		}

		static long Setting(Dictionary<string, object> settings, string key) => Long(settings[key]);

		/// <summary>
		/// altar_of_heroes/assign_champion: the hero takes the slot, leaving any other slot it held; the slots come back
		/// in "i2007".
		/// </summary>
		static Dictionary<string, object> AssignChampion(Request request)
		{
			PlayerState player = request.Player;
			string slot = request["slot"], heroId = request["heroId"];
			if (!Slots.Split(' ').Contains(slot) || !player.Heroes.ContainsKey(heroId)) return GameServer.Error("E-3");
			foreach (string held in player.Champions.Where(c => Convert.ToString(c.Value, CultureInfo.InvariantCulture) == heroId).Select(c => c.Key).ToList())
				player.Champions.Remove(held);
			player.Champions[slot] = heroId;
			return new Dictionary<string, object> { { "i2007", player.Champions } };
		}

		/// <summary>
		/// altar_of_heroes/summon: for the crate's gems, one of its uncommon heroes ("i759"), and by the crate's odds a
		/// bonus hero ("i760"): legendary, else epic, else rare. "i722" names the crate, "i4" has the stats.
		/// </summary>
		static Dictionary<string, object> Summon(Request request)
		{
			PlayerState player = request.Player;
			Catalog catalog = request.Server.Catalog;
			string crateId = request["crateId"];
			if (catalog.Int(crateId, "itemType") != CrateType || catalog.Int(crateId, "crateCode") != SummonCrate) return GameServer.Error("E-3");
			if (!KingdomRequests.Pay(player, 0, Math.Max(0, catalog.Int(crateId, "diamonds")))) return GameServer.Error("E-45");

			var reply = new Dictionary<string, object> { { "i722", crateId } };
			reply["i759"] = NewHeroes(request, Pick(catalog, crateId, "uncommonItem"));
			int roll = Dice.Next(100), odds = 0;
			foreach (string rarity in new[] { "Legendary", "Epic", "Rare" })
			{
				odds += Math.Max(0, catalog.Int(crateId, "probability" + rarity));
				if (roll >= odds) continue;
				string bonus = Pick(catalog, crateId, rarity.ToLowerInvariant() + "Item");
				if (bonus != null) reply["i760"] = NewHeroes(request, bonus);
				break;
			}
			reply["i4"] = KingdomRequests.UserData(player);
			return reply;
		}

		/// <summary>One of the heroes a crate's slots of a rarity name ("rareItem1" to "rareItem6"), or null.</summary>
		static string Pick(Catalog catalog, string crateId, string slotKey)
		{
			var heroes = Enumerable.Range(1, 6).Select(i => catalog.String(crateId, slotKey + i)).Where(h => h != null && catalog[h] != null).ToList();
			return heroes.Count == 0 ? null : heroes[Dice.Next(heroes.Count)];
		}

		static Dictionary<string, object> NewHeroes(Request request, string heroItemId)
		{
			var heroes = new Dictionary<string, object>();
			if (heroItemId == null) return heroes;
			string heroId = request.Player.NewId("H");
			request.Player.Heroes[heroId] = KingdomRequests.NewHero(request.Server.Catalog, heroItemId);
			heroes[heroId] = request.Player.Heroes[heroId];
			return heroes;
		}

		/// <summary>
		/// hero_enhancement/enhance (the feeders' ids as a JSON list): for the cost in the settings ("i640": "i3020" and
		/// "i3021" a level and a feeder), in gold or from the vault, the feeders go and the hero gains their experience,
		/// up to its evolution's top level (a feeder gives 50 a level and a grade). The reply has the hero after ("i3160")
		/// and before ("i3199"), the feeders gone ("i3317"), the stats ("i4") and the slots ("i2007"); "i8" "5004" with
		/// "i161" "5002" when the player cannot pay.
		/// </summary>
		static Dictionary<string, object> Enhance(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string heroId = request["heroId"];
			List<string> feeders;
			try { feeders = JsonSerializer.Deserialize<List<string>>(request.Body) ?? new List<string>(); }
			catch (JsonException) { return GameServer.Error("E-3"); }
			if (!player.Heroes.TryGetValue(heroId, out Dictionary<string, object> hero) || feeders.Count == 0 || feeders.Contains(heroId)
				|| feeders.Any(f => !player.Heroes.ContainsKey(f)))
				return GameServer.Error("E-3");

			Dictionary<string, object> settings = StartRequests.Settings(server, player);
			var cost = (Dictionary<string, object>)settings["i640"];
			long gold = Setting(cost, "i3020") + Setting(cost, "i3021") * Long(hero["i28"]) * feeders.Count;
			if (!KingdomRequests.Pay(player, gold, 0, request["vault"] == "1"))
				return new Dictionary<string, object> { { "i8", "5004" }, { "i161", "5002" } };

			Dictionary<string, object> before = Copy(hero);
			var table = (Dictionary<string, object>)settings["i642"];
			long maxLevel = Long(Evolution(server.Catalog, hero, Long(hero["i3161"]))?["maxLevel"] ?? 1L);
			long level = Long(hero["i28"]), experience = Long(hero["i34"]);
			foreach (string feederId in feeders)
			{
				Dictionary<string, object> feeder = player.Heroes[feederId];
				string feederItem = Convert.ToString(feeder["i57"], CultureInfo.InvariantCulture);
				experience += FeederExperience * Long(feeder["i28"]) * Math.Max(1, server.Catalog.Int(feederItem, "grade"));
				player.Heroes.Remove(feederId);
				foreach (string slot in player.Champions.Where(c => Convert.ToString(c.Value, CultureInfo.InvariantCulture) == feederId).Select(c => c.Key).ToList())
					player.Champions.Remove(slot);
			}
			while (level < maxLevel && table.TryGetValue(level.ToString(CultureInfo.InvariantCulture), out object need) && experience >= Long(need))
			{
				experience -= Long(need);
				level++;
			}
			if (level >= maxLevel) experience = 0;
			SetLevel(hero, level);
			hero["i34"] = experience;
			return new Dictionary<string, object>
			{
				{ "i3160", new Dictionary<string, object> { { heroId, hero } } },
				{ "i3199", new Dictionary<string, object> { { heroId, before } } },
				{ "i3317", feeders.Cast<object>().ToList() },
				{ "i4", KingdomRequests.UserData(player) },
				{ "i2007", player.Champions }
			};
		}

		/// <summary>
		/// altar_of_heroes/evolve: with a copy of the same hero of no higher evolution, for the grade's cost in the
		/// settings ("i641": "i3039" to "i3043", and "i3044" a level of either), the hero takes its next evolution at level
		/// 1 with half again its base, and the feeder goes. The reply has the hero after ("i3160") and before ("i3200"),
		/// the feeder ("i3201"), the stats ("i4") and the slots ("i2007"); "i161" "5002" when the player cannot pay.
		/// </summary>
		static Dictionary<string, object> Evolve(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string heroId = request["heroId"], feederId = request["feederId"];
			if (heroId == feederId || !player.Heroes.TryGetValue(heroId, out Dictionary<string, object> hero)
				|| !player.Heroes.TryGetValue(feederId, out Dictionary<string, object> feeder)
				|| !Equals(Convert.ToString(hero["i57"], CultureInfo.InvariantCulture), Convert.ToString(feeder["i57"], CultureInfo.InvariantCulture))
				|| Long(feeder["i3161"]) > Long(hero["i3161"]) || Evolution(server.Catalog, hero, Long(hero["i3161"]) + 1) == null)
				return GameServer.Error("E-3");

			var cost = (Dictionary<string, object>)StartRequests.Settings(server, player)["i641"];
			int grade = server.Catalog.Int(Convert.ToString(hero["i57"], CultureInfo.InvariantCulture), "grade");
			long gold = (grade >= 1 && grade <= 5 ? Setting(cost, "i" + (3038 + grade)) : 0)
				+ Setting(cost, "i3044") * (Long(hero["i28"]) + Long(feeder["i28"]));
			if (!KingdomRequests.Pay(player, gold, 0, request["vault"] == "1"))
				return new Dictionary<string, object> { { "i161", "5002" }, { "i4", KingdomRequests.UserData(player) } };

			Dictionary<string, object> before = Copy(hero);
			hero["i3161"] = Long(hero["i3161"]) + 1;
			hero["i168"] = Long(hero["i168"]) * 3 / 2;
			hero["i169"] = Long(hero["i169"]) * 3 / 2;
			hero["i34"] = 0L;
			SetLevel(hero, 1);
			player.Heroes.Remove(feederId);
			foreach (string slot in player.Champions.Where(c => Convert.ToString(c.Value, CultureInfo.InvariantCulture) == feederId).Select(c => c.Key).ToList())
				player.Champions.Remove(slot);
			return new Dictionary<string, object>
			{
				{ "i3160", new Dictionary<string, object> { { heroId, hero } } },
				{ "i3200", new Dictionary<string, object> { { heroId, before } } },
				{ "i3201", new Dictionary<string, object> { { feederId, feeder } } },
				{ "i4", KingdomRequests.UserData(player) },
				{ "i2007", player.Champions }
			};
		}

		/// <summary>opponent/opponent_champions/: the champions of the player named, by slot, each hero itself ("i2007").</summary>
		static Dictionary<string, object> OpponentChampions(Request request)
		{
			PlayerState other = request.Server.PlayerNamed(request["player_name"]);
			if (other == null) return GameServer.Error("E-3");
			return new Dictionary<string, object> { { "i2007", ChampionHeroes(other) } };
		}
	}
}
