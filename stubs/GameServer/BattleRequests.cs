// Stand-in game server: the raids: the list of opponents, a battle with another player, its result, and the news it leaves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// A plain battle between two players the server holds. Each side fights with its army ("i15") and as many of its
	/// weapons, armour and vehicles as it has soldiers, best first (the attacker's by attack, the defender's by defence),
	/// raised by its reputation percent ("i166"); the defender adds its base defence ("i169"). The champions of each slot
	/// strike in turn (the two leaders add their skills), then the armies clash twice, until a side has no health left;
	/// the side with more health left wins. The battle is kept until the client submits how many steps it played: all
	/// of them give the battle's result, fewer are a flight (a loss).
	/// </summary>
	public static class BattleRequests
	{
		const int LeaderSlot = 2, ArmySlot = 6, MaxOpponents = 20, MaxNews = 20;
		const long HeroBlow = 10, ArmyBlow = 20, SkillBlow = 5;
		const int BladeFury = 23;
		/// <summary>The slots in the battle's order (0 to 4) and the champion slot each is.</summary>
		static readonly string[] SlotKeys = { "i2003", "i2001", "i2005", "i2002", "i2004" };
		static readonly int[] EquipmentTypes = { 6, 7, 20 };

		public static void Register(GameServer server)
		{
			server.Route("GET", "gr/f/{uid}/{catalogVersion}/{flag}", RaidList);
			server.Route("POST", "battle/perform_battle/{wave}/{flag}", PerformBattle);
			// the tutorial's battle, with the tutorial's opponent, is a battle as any other
			server.Route("POST", "battle_tutorial/perform_battle/{wave}/{flag}", PerformBattle);
			server.Route("GET", "battle/submit_battle/{uid}/{battleId}/{steps}", SubmitBattle);
		}

		static long Long(object v) => Convert.ToInt64(v, CultureInfo.InvariantCulture);

		static string Text(object v) => Convert.ToString(v, CultureInfo.InvariantCulture);

		/// <summary>Honour a raid on the defender wins (more for a stronger one) and loses, and loses when fleeing.</summary>
		public static long HonourGain(PlayerState attacker, PlayerState defender) => 10 + 2 * Math.Max(0, defender.Stat("i28") - attacker.Stat("i28"));
		public const long HonourLoss = 5, HonourLossOnFlee = 3;

		/// <summary>
		/// gr/f: the other players, nearest in level first ("i71": name, army, level, honour to win and lose, alliance).
		/// In the tutorial (flag "5002") the list holds only the tutorial's opponent, its name in each language.
		/// </summary>
		static Dictionary<string, object> RaidList(Request request)
		{
			PlayerState player = request.Player;
			bool tutorial = request["flag"] == "5002";
			var opponents = tutorial ? new[] { TutorialOpponent(request.Server) } : request.Server.Players.Values.Where(p => p != player);
			var list = opponents
				.OrderBy(p => Math.Abs(p.Stat("i28") - player.Stat("i28"))).Take(MaxOpponents)
				.Select(p => (object)new Dictionary<string, object>
				{
					{ "i31", tutorial ? new[] { "lang_english", "lang_chinese", "lang_french" }.ToDictionary(l => l, l => (object)p.Name) : p.Name },
					{ "i15", p.Stat("i15") }, { "i28", p.Stat("i28") },
					{ "i3283", HonourGain(player, p) }, { "i3284", HonourLoss },
					{ "i452", p.Stats.TryGetValue("i452", out object a) ? a : "5010" }
				}).ToList();
			return new Dictionary<string, object> { { "i71", list } };
		}

		/// <summary>
		/// The tutorial's opponent, whom the tutorial scouts and beats: a kingdom made as a new player's (no army, no
		/// champions), once for the server, then kept.
		/// </summary>
		static PlayerState TutorialOpponent(GameServer server)
		{
			if (server.Shared.TryGetValue("tutorial.opponent", out object uid) && server.Players.TryGetValue(Text(uid), out PlayerState opponent))
				return opponent;
			opponent = StartRequests.NewPlayer(server, "tutorial opponent");
			server.Shared["tutorial.opponent"] = opponent.Uid;
			return opponent;
		}

		class Side
		{
			public PlayerState Player;
			public long Power, Health, Cap;
			public Dictionary<string, object> Equipment = new Dictionary<string, object>();
			public Dictionary<string, object> Champions;

			public Side(Catalog catalog, PlayerState player, bool attacking)
			{
				Player = player;
				string stat = attacking ? "attack" : "defense";
				long army = player.Stat("i15"), left = army;
				Power = army;
				var stacks = player.Inventory.Values.Select(e => Text(e["i57"])).Distinct()
					.Where(i => EquipmentTypes.Contains(catalog.Int(i, "itemType")))
					.OrderByDescending(i => catalog.Int(i, stat)).ThenBy(i => i, StringComparer.Ordinal);
				foreach (string item in stacks)
				{
					long owned = player.Inventory.Values.Where(e => Text(e["i57"]) == item).Sum(KingdomRequests.Count);
					long used = Math.Min(owned, left);
					if (used <= 0) continue;
					Equipment[item] = used;
					Power += used * Math.Max(0, catalog.Int(item, stat));
					left -= used;
				}
				Power = Power * (100 + player.Stat("i166")) / 100 + (attacking ? 0 : player.Stat("i169"));
				Cap = Health = Math.Max(1, player.Stat("i100"));
				Champions = HeroRequests.ChampionHeroes(player);
			}

			public Dictionary<string, object> Champion(int slot) =>
				Champions.TryGetValue(SlotKeys[slot], out object h) ? (Dictionary<string, object>)h : null;

			/// <summary>What the battle shows of the side ("i170" or "i171").</summary>
			public Dictionary<string, object> Data(string equipmentKey)
			{
				var data = new Dictionary<string, object>
				{
					{ "i31", Player.Name }, { "i100", Cap }, { "i15", Player.Stat("i15") }, { "i28", Player.Stat("i28") },
					{ "i166", Player.Stat("i166") }, { "i169", Player.Stat("i169") }, { equipmentKey, Equipment }
				};
				data["i2007"] = Player.Champions;
				data["i2008"] = Player.Heroes.Where(h => Champions.Values.Contains(h.Value)).ToDictionary(h => h.Key, h => (object)h.Value);
				return data;
			}
		}

		/// <summary>A champion's blow at the one across: its attack against that one's defence.</summary>
		static long Blow(Dictionary<string, object> hero, Dictionary<string, object> across)
		{
			if (hero == null) return 0;
			long attack = Long(hero["i137"]), defence = across == null ? 0 : Long(across["i138"]);
			return Math.Max(1, HeroBlow * attack / Math.Max(1, attack + defence));
		}

		/// <summary>The skill a champion uses in a step ("i3100" the skill, "i3116" its use, "i150" what it adds), or null.</summary>
		static Dictionary<string, object> Skill(Catalog catalog, Dictionary<string, object> hero, string use)
		{
			string skillId = hero == null ? null : catalog.String(Text(hero["i57"]), "skillId");
			if (skillId == null || catalog[skillId] == null) return null;
			return new Dictionary<string, object> { { "i3100", skillId }, { "i3116", use }, { "i150", SkillBlow } };
		}

		/// <summary>
		/// What a skill takes from the one across on its own, before the step's blows, as cBattleView shows it: Blade Fury
		/// (skill type 23) its "i150"; the others none (Fatal Wind ends the step with the step's figures).
		/// </summary>
		static long OnItsOwn(Catalog catalog, Dictionary<string, object> skill) =>
			catalog.Int(Text(skill["i3100"]), "skillType") == BladeFury ? Long(skill["i150"]) : 0;

		/// <summary>
		/// battle/perform_battle (the defender's "player_name"): the battle ("i3133": its id "i3136", the sides "i170" and
		/// "i171", the steps and result "i3126", the rewards "i3182") for a point of stamina; "i4" in it has the stats.
		/// </summary>
		static Dictionary<string, object> PerformBattle(Request request)
		{
			GameServer server = request.Server;
			PlayerState attacker = request.Player;
			PlayerState defender = server.PlayerNamed(request["player_name"]);
			StartRequests.Regenerate(server, attacker);
			if (defender == null || defender == attacker) return GameServer.Error("E-3");
			if (attacker.Stat("i16") < 1 || attacker.Stat("i15") < 1 || !attacker.Champions.ContainsKey("i2005")) return GameServer.Error("E-45");
			attacker.AddStat("i16", -1);

			var a = new Side(server.Catalog, attacker, true);
			var d = new Side(server.Catalog, defender, false);
			var steps = new Dictionary<string, object>();
			// the damage (percent of health) each side has taken before the first step and after each
			var attackerDamage = new List<object> { 0L };
			var defenderDamage = new List<object> { 0L };
			// what the skills of earlier steps took from each side on their own (cBattleView's DeltaHealthAmount)
			long attackerDelta = 0, defenderDelta = 0;
			// each slot's champions in turn, then the armies twice: a battle that fits in the battle's minute
			foreach (int slot in new[] { 0, 1, 2, 3, 4, ArmySlot, ArmySlot })
			{
				if (a.Health <= 0 || d.Health <= 0) break;
				var step = new Dictionary<string, object> { { "i3110", slot.ToString(CultureInfo.InvariantCulture) } };
				long toDefender, toAttacker, attackerSkill = 0, defenderSkill = 0;
				if (slot == ArmySlot)
				{
					toDefender = ArmyBlow * a.Power / Math.Max(1, a.Power + d.Power);
					toAttacker = ArmyBlow - toDefender;
				}
				else
				{
					Dictionary<string, object> ah = a.Champion(slot), dh = d.Champion(slot);
					if (ah == null && dh == null) continue;
					toDefender = Blow(ah, dh);
					toAttacker = Blow(dh, ah);
					// the leaders, face to face, use their skills
					bool duel = slot == LeaderSlot && ah != null && dh != null;
					Dictionary<string, object> skill = duel ? Skill(server.Catalog, ah, "A" + slot) : null;
					if (skill != null) { step["i3117"] = skill; toDefender += SkillBlow; defenderSkill = OnItsOwn(server.Catalog, skill); }
					skill = duel ? Skill(server.Catalog, dh, "D" + slot) : null;
					if (skill != null) { step["i3118"] = skill; toAttacker += SkillBlow; attackerSkill = OnItsOwn(server.Catalog, skill); }
				}
				long attackerBefore = a.Health, defenderBefore = d.Health;
				a.Health = Math.Max(0, a.Health - toAttacker);
				d.Health = Math.Max(0, d.Health - toDefender);
				step["i146"] = toDefender > toAttacker ? "5002" : "5003";
				// The view takes a skill it shows on its own off the bar at once, and takes off the step's figure all
				// that such skills have taken in the battle so far: the figure is the step's loss and the earlier ones.
				step["i3104"] = attackerBefore - a.Health + attackerDelta;
				step["i3105"] = defenderBefore - d.Health + defenderDelta;
				attackerDelta += attackerSkill;
				defenderDelta += defenderSkill;
				step["i3102"] = a.Health;
				step["i3103"] = d.Health;
				steps["_" + (steps.Count + 1).ToString(CultureInfo.InvariantCulture)] = step;
				attackerDamage.Add((a.Cap - a.Health) * 100 / a.Cap);
				defenderDamage.Add((d.Cap - d.Health) * 100 / d.Cap);
			}

			bool won = d.Health < a.Health;
			long coins = defender.Stat("i22") / 10, experience = 5 + 2 * defender.Stat("i28");
			string battleId = attacker.NewId("B");
			attacker.Extra["battle"] = new Dictionary<string, object>
			{
				{ "id", battleId }, { "defender", defender.Uid }, { "won", won }, { "steps", (long)steps.Count },
				{ "coins", coins }, { "experience", experience }, { "gain", HonourGain(attacker, defender) },
				{ "attackerDamage", attackerDamage }, { "defenderDamage", defenderDamage }
			};
			var battle = new Dictionary<string, object>
			{
				{ "i3136", battleId },
				{ "i170", a.Data("i143") },
				{ "i171", d.Data("i144") },
				{ "i3126", new Dictionary<string, object>
					{
						{ "i3155", won ? "5002" : "5003" }, { "i3128", steps }, { "i3129", (long)steps.Count },
						{ "i3182", new Dictionary<string, object>
							{
								{ "i22", coins }, { "i34", experience }, { "i158", 0L }, { "i3188", 0L },
								{ "i3281", new Dictionary<string, object> { { "i3283", HonourGain(attacker, defender) }, { "i3284", HonourLoss }, { "i3285", HonourLossOnFlee } } }
							}
						}
					}
				},
				{ "i4", KingdomRequests.UserData(attacker) }
			};
			return new Dictionary<string, object> { { "i3133", battle } };
		}

		/// <summary>
		/// battle/submit_battle: the battle's result for both players. All its steps played: the winner takes the honour,
		/// and the attacker's win takes a tenth of the defender's gold and earns experience; fewer: the attacker fled and
		/// lost (after the first step the flight costs stamina and the flight's honour). Each side loses soldiers to the
		/// damage it took in the steps played (a tenth of its army at full damage), and the attacker a point of
		/// reputation; the defender has news of it. "i3181" has the stats ("i4").
		/// </summary>
		static Dictionary<string, object> SubmitBattle(Request request)
		{
			GameServer server = request.Server;
			PlayerState attacker = request.Player;
			var reply = new Dictionary<string, object> { { "i3181", new Dictionary<string, object> { { "i4", KingdomRequests.UserData(attacker) } } } };
			if (!(attacker.Extra.TryGetValue("battle", out object b) && b is Dictionary<string, object> battle) || Text(battle["id"]) != request["battleId"]
				|| !server.Players.TryGetValue(Text(battle["defender"]), out PlayerState defender))
				return reply;
			attacker.Extra.Remove("battle");

			long steps = Long(battle["steps"]);
			int played = (int)Math.Min(Math.Max(0, request.Int("steps")), steps);
			bool fled = played < steps;
			bool won = !fled && (bool)battle["won"];
			long honour = won ? Long(battle["gain"]) : fled && played > 0 ? HonourLossOnFlee : HonourLoss;
			long coins = won ? Math.Min(Long(battle["coins"]), defender.Stat("i22")) : 0;
			if (fled && played > 0) attacker.SetStat("i16", Math.Max(0, attacker.Stat("i16") - Long(StartRequests.Settings(server, attacker)["i633"])));
			PlayerState winner = won ? attacker : defender, loser = won ? defender : attacker;
			winner.AddStat("i3245", honour);
			loser.SetStat("i3245", Math.Max(0, loser.Stat("i3245") - honour));
			winner.AddStat("i27", 1);
			loser.AddStat("i12", 1);
			if (won)
			{
				attacker.AddStat("i22", coins);
				defender.AddStat("i22", -coins);
				attacker.AddStat("i34", Long(battle["experience"]));
			}
			attacker.SetStat("i26", Math.Max(0, attacker.Stat("i26") - 1));
			attacker.SetStat("i166", attacker.Stat("i26") * 100 / Math.Max(1, attacker.Stat("i180")));
			long attackerDamage = Long(((List<object>)battle["attackerDamage"])[played]);
			long defenderDamage = Long(((List<object>)battle["defenderDamage"])[played]);
			long attackerLost = attacker.Stat("i15") * attackerDamage / 1000, defenderLost = defender.Stat("i15") * defenderDamage / 1000;
			attacker.AddStat("i15", -attackerLost);
			defender.AddStat("i15", -defenderLost);
			attacker.AddStat("i24", defenderLost);
			attacker.AddStat("i25", attackerLost);
			defender.AddStat("i24", attackerLost);
			defender.AddStat("i25", defenderLost);

			AddNews(server, defender, new Dictionary<string, object>
			{
				{ "i163", defender.NewId("N") }, { "i31", attacker.Name },
				{ "i151", 2L }, { "i146", won ? "5002" : "5003" }, { "i22", coins }, { "i3245", honour },
				{ "i3212", attackerDamage }, { "i3213", defenderDamage }
			});
			reply["i3181"] = new Dictionary<string, object> { { "i4", KingdomRequests.UserData(attacker) } };
			return reply;
		}

		static List<object> News(PlayerState player)
		{
			if (!(player.Extra.TryGetValue("news", out object n) && n is List<object> news))
				player.Extra["news"] = news = new List<object>();
			return news;
		}

		/// <summary>A news item for the player, its time ("i68") after any earlier one's so that the poll sends each once.</summary>
		static void AddNews(GameServer server, PlayerState player, Dictionary<string, object> item)
		{
			List<object> news = News(player);
			long time = news.Count == 0 ? server.Now : Math.Max(server.Now, Long(((Dictionary<string, object>)news[news.Count - 1])["i68"]) + 1);
			item["i68"] = time.ToString(CultureInfo.InvariantCulture);
			news.Add(item);
			if (news.Count > MaxNews) news.RemoveRange(0, news.Count - MaxNews);
		}

		/// <summary>The poll's news ("i147"): the player's battle news newer than the latest the device has.</summary>
		public static void AddNews(PlayerState player, string since, Dictionary<string, object> reply)
		{
			long.TryParse(since, NumberStyles.Integer, CultureInfo.InvariantCulture, out long latest);
			reply["i147"] = News(player).Where(n => Long(((Dictionary<string, object>)n)["i68"]) > latest).ToList();
		}
	}
}
