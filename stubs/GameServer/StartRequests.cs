// Stand-in game server: the requests of the game's start and steady state (register, connect, poll, chat, housekeeping).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// The start path (notes/startup.md §3): rd registers a device and makes its player; ec connects it and sends
	/// the session, the player ("i4"), the kingdom ("i62") and the game's settings (the keys cLoading.LoadGameSettings
	/// reads); pl and chat/get_messages are what the game tick sends; hk/f is the housekeeping ping.
	/// </summary>
	public static class StartRequests
	{
		// Regeneration: seconds a point of energy, stamina and health takes (energy and stamina go to the client too).
		public const int EnergyRegen = 180;
		public const int StaminaRegen = 300;
		public const int HealthRegen = 60;
		// What an item sells for, percent of its price, and the gold a gem is worth.
		public const int SellRatio = 50;
		public const int GemToGold = 100;
		// The chat lines a client keeps ("i645").
		public const int ChatKept = 50;

		public static void Register(GameServer server)
		{
			server.Route("GET", "rd/f/{deviceType}/0/{deviceKey}", RegisterDevice, false);
			server.Route("GET", "ec/f/{uid}/{deviceType}/{catalogVersion}/{clientVersion}/{flag}/{deviceId}/{a}/{b}/{deviceToken}/{language}/{store}", EstablishConnection, false);
			server.Route("GET", "pl/f/{uid}/{supplyTime}/{giftTime}/{giftWindow}/{newsTime}", Poll);
			server.Route("GET", "chat/get_messages/{uid}/{channel}/{first}", GetChatMessages);
			server.Route("POST", "chat/set_message", SetChatMessage);
			server.Route("POST", "hk/f/", HouseKeeping);
			KingdomRequests.Register(server);
			FarmingRequests.Register(server);
			QuestRequests.Register(server);
			SocialRequests.Register(server);
			InboxRequests.Register(server);
			HallOfLegendsRequests.Register(server);
			AllianceRequests.Register(server);
			AccountRequests.Register(server);
			MarketRequests.Register(server);
			HeroRequests.Register(server);
			BattleRequests.Register(server);
		}

		#region Register and connect

		/// <summary>rd: a device without an identity gets a new player ("i29" its id, "i3308" the device's id).</summary>
		static Dictionary<string, object> RegisterDevice(Request request)
		{
			PlayerState player = NewPlayer(request.Server, request["deviceKey"]);
			return new Dictionary<string, object> { { "i29", player.Uid }, { "i3308", player.DeviceId } };
		}

		/// <summary>
		/// ec: the player of the id and device connects; a new session starts and every earlier one ends. An id or device
		/// the server does not know gets E-239 (the client offers a new account or recovery).
		/// </summary>
		static Dictionary<string, object> EstablishConnection(Request request)
		{
			GameServer server = request.Server;
			if (!server.Players.TryGetValue(request["uid"], out PlayerState player) || player.DeviceId != request["deviceId"])
				return GameServer.Error("E-239");

			player.SessionId = Guid.NewGuid().ToString("N");
			player.Extra["chat.first"] = true;
			Regenerate(server, player);
			KingdomRequests.ArmyCapacity(server.Catalog, player);
			SocialRequests.NewDay(server, player);
			Dictionary<string, object> dailyBonus = DailyBonus(server, player);

			var reply = new Dictionary<string, object>
			{
				{ "i36", server.UpdateAsked },              // the update asked for: "5001" none, "5002" mandatory, "5003" optional
				{ "i53", server.HostUrl + "/store" },       // where an update is
				{ "i3312", player.SessionId },
				{ "i4", PlayerBlock(player) },
				{ "i62", player.Inventory },
				{ "i3306", FarmingRequests.SeedStock(server, player) },
			};
			MarketRequests.AddStore(server, player, reply);   // store items, offers
			foreach (var setting in Settings(server, player)) reply[setting.Key] = setting.Value;
			if (dailyBonus != null) reply["i610"] = dailyBonus;
			return reply;
		}

		/// <summary>
		/// The player rd makes: level 1 with some gold and gems, full energy, stamina and health, and a small kingdom
		/// of the catalogue's first farm plots, building and decoration; no heroes yet, and the catalogue's goals to do.
		/// </summary>
		public static PlayerState NewPlayer(GameServer server, string deviceKey)
		{
			string uid = (++server.LastUid).ToString(CultureInfo.InvariantCulture);
			var player = new PlayerState
			{
				Uid = uid,
				DeviceKey = deviceKey,
				DeviceId = "D" + Guid.NewGuid().ToString("N").Substring(0, 12),
			};
			var s = player.Stats;
			s["i31"] = "Player" + uid;              // name
			s["i3311"] = 1L;                        // gender
			s["i28"] = 1L; s["i34"] = 0L;           // level, experience
			s["i22"] = 1000L; s["i17"] = 20L;       // gold, gems
			s["i172"] = 0L;                         // gold in the vault
			s["i99"] = 10L; s["i102"] = 10L;        // energy, cap
			s["i16"] = 5L; s["i101"] = 5L;          // stamina, cap
			s["i20"] = 100L; s["i100"] = 100L;      // health, cap
			s["i26"] = 50L; s["i180"] = 100L;       // reputation, cap
			s["i166"] = 50L;                        // reputation percent
			s["i15"] = 0L; s["i54"] = 1L;           // army, map level
			s["i21"] = 0L; s["i13"] = 0L; s["i23"] = 0L; s["i18"] = 0L; s["i76"] = 0L; s["i14"] = 0L; s["i19"] = 0L;   // skill points and skills
			s["i3333"] = 0L; s["i3334"] = 0L; s["i169"] = 0L;    // attack and defence scores, base defence
			s["i27"] = 0L; s["i12"] = 0L; s["i24"] = 0L; s["i25"] = 0L;      // fights won and lost, kills, deaths
			s["i3245"] = 0L; s["i416"] = 0L;        // honour, ASN
			s["i3290"] = 0L; s["i3291"] = 0L;       // VIP tier, spending
			s["i549"] = 0L; s["i550"] = 0L; s["i556"] = 0L; s["i557"] = 0L;  // supplies and gifts sent and opened today
			s["i455"] = 0L; s["i3298"] = 0L;        // alliance war and honour points
			s["i188"] = "5010"; s["i695"] = "5010"; s["i451"] = "5010";   // no email, email quest, alliance
			s["i199"] = 50L; s["i349"] = 0L; s["i350"] = 0L; s["i3246"] = 0L;    // soldier price, army capacity (its buildings'), building caps

			long now = server.Now;
			foreach (string key in new[] { "i99", "i16", "i20" }) player.Extra["regen." + key] = now;
			// The day the player is made counts as the day's bonus had: the daily bonus starts the next day.
			player.BonusDay = Day(now, 0);
			player.BonusStreak = 0;

			Catalog catalog = server.Catalog;
			string plot = catalog.OfType(19).First();
			string building = catalog.OfType(5).First(i => catalog.Int(i, "unlockLevel") <= 1);
			string decoration = catalog.OfType(1).First(i => catalog.Int(i, "unlockLevel") <= 1);
			AddToKingdom(server, player, plot, 6, 6);
			AddToKingdom(server, player, plot, 7, 6);
			AddToKingdom(server, player, plot, 8, 6);
			// the building's income is ready at once: the tutorial's second step collects it
			player.Inventory[AddToKingdom(server, player, building, 10, 9)]["timeStamp"] = now - catalog.Int(building, "maturityTime");
			AddToKingdom(server, player, decoration, 6, 10);

			foreach (string goal in catalog.Goals)
				player.Goals[goal] = new Dictionary<string, object> { { "i331", "0" }, { "i332", "5003" } };

			server.Players[uid] = player;
			return player;
		}

		/// <summary>Puts a new instance of an item in the player's kingdom, as cIso keeps an entry; returns its id.</summary>
		public static string AddToKingdom(GameServer server, PlayerState player, string itemId, int x, int y, long count = 1)
		{
			string instanceId = player.NewId("I");
			player.Inventory[instanceId] = new Dictionary<string, object>
			{
				{ "i57", itemId }, { "i67", count }, { "timeStamp", server.Now },
				{ "cropItemID", 5010L }, { "cropTimeStamp", 0L },
				{ "x", (long)x }, { "y", (long)y }, { "flipped", false }, { "regionId", 0L }, { "isStored", false }
			};
			return instanceId;
		}

		/// <summary>The player's block ("i4"): the stats, the heroes ("i3160") and the champions ("i2007").</summary>
		public static Dictionary<string, object> PlayerBlock(PlayerState player)
		{
			var block = new Dictionary<string, object>(player.Stats);
			block["i3160"] = player.Heroes;
			block["i2007"] = player.Champions;
			return block;
		}

		#endregion

		#region Settings

		/// <summary>Experience at which a level starts: 0, 100, 300, 600, ... (50 L (L - 1)).</summary>
		public static long ExperienceForLevel(long level) => 50 * level * (level - 1);

		/// <summary>
		/// The game's settings in the connection's reply, under the keys cLoading.LoadGameSettings reads ("i600" on are
		/// the loader's own choice; "i32"/"i33" and "i260"/"i259"/"i258" are the game's).
		/// </summary>
		public static Dictionary<string, object> Settings(GameServer server, PlayerState player)
		{
			long level = player.Stat("i28");
			var settings = new Dictionary<string, object>
			{
				{ "i600", server.Now },                             // server time
				{ "i601", "5002" },                                 // replies are signed
				{ "i602", 30L },                                    // request time-out, seconds
				// The game polls every 45 seconds, as a phone game would, and fetches the chat every 10.
				{ "i603", 45L },
				{ "i604", 10L },
				{ "i605", server.HostUrl + "/downloads" },          // content bundles
				{ "i606", server.BaseUrl + "SNSGlobalClientErrors" },   // error log
				{ "i607", server.HostUrl + "/help" },
				{ "i608", "$" },
				{ "i32", ExperienceForLevel(level) },
				{ "i33", ExperienceForLevel(level + 1) },
				{ "i611", (long)EnergyRegen },
				{ "i612", (long)StaminaRegen },
				{ "i613", 1L }, { "i614", 1L }, { "i615", 1L }, { "i616", 1L },   // skill points a step of attack, defence, stamina, energy takes
				{ "i617", 1L }, { "i618", 1L }, { "i619", 1L }, { "i620", 1L },   // what a step adds
				{ "i621", 10L },                                    // skill reset, gems
				{ "i622", 20L },                                    // rename, gems
				{ "i623", 3L }, { "i624", 12L },                    // name length
				{ "i625", (long)GemToGold },                        // gold for a gem
				{ "i626", (double)SellRatio },                     // sell price, percent of the price
				{ "i627", (long)MarketRequests.DepositFee },        // vault deposit fee, percent
				{ "i628", KingdomRequests.FarmPlotLimit(level) }, { "i629", level + 1 },   // farm plots, and the level for more
				{ "i630", 0L },                                     // jobs experience boost
				{ "i631", 1L },                                     // days of income a building keeps
				{ "i632", 20.0 },                                   // reputation a raid needs, percent
				{ "i633", 1L },                                     // stamina to flee
				{ "i634", 60L }, { "i635", 30L },                   // battle time, in the tutorial
				{ "i636", 3L }, { "i637", 3L }, { "i638", 5L }, { "i639", 5L },   // champion slots' levels
				{ "i640", new Dictionary<string, object> { { "i3020", 100L }, { "i3021", 10L } } },   // enhancement cost
				{ "i641", new Dictionary<string, object> { { "i3039", 500L }, { "i3040", 1000L }, { "i3041", 2000L }, { "i3042", 4000L }, { "i3043", 8000L }, { "i3044", 20L } } },   // evolution cost
				{ "i642", Enumerable.Range(1, 30).ToDictionary(l => l.ToString(CultureInfo.InvariantCulture), l => (object)(long)(100 * l)) },   // hero experience a level takes
				{ "i643", 1L }, { "i644", 140L }, { "i645", (long)ChatKept }, { "i646", 60L },   // chat: level, length, buffer, ignore minutes
				{ "i647", 500L }, { "i648", 40L },                  // mail lengths
				{ "i649", 20L }, { "i650", 5L }, { "i651", 5L },    // gifts shown, sent and opened a day
				{ "i652", "1,3,7" },                                // notification days
				{ "i653", AllianceSettings() },
				{ "i654", VipTiers() },
				{ "i655", player.Goals },
				{ "i260", Remaining(server, player, "i99", EnergyRegen) },
				{ "i259", Remaining(server, player, "i16", StaminaRegen) },
				{ "i258", Remaining(server, player, "i20", HealthRegen) },
			};
			return settings;
		}

		public static Dictionary<string, object> AllianceSettings()
		{
			Func<long, string, long, long, long, Dictionary<string, object>> rank = (r, title, points, quality, limit) =>
				new Dictionary<string, object> { { "i484", r }, { "i493", title }, { "i494", points }, { "i496", quality }, { "i538", limit } };
			return new Dictionary<string, object>
			{
				// Leader, co-leader, then the members' titles from the most war points down ("KEY_" + title is its name).
				{ "i485", new List<object> { rank(1, "warlord", 0, 3, 10), rank(2, "warchief", 0, 3, 8),
					rank(3, "general", 1000, 3, 6), rank(3, "commander", 500, 2, 5), rank(3, "knight", 200, 2, 4), rank(3, "warrior", 0, 1, 3) } },
				{ "i488", 20L }, { "i489", 3L }, { "i491", 200L }, { "i495", 0L },
				{ "i498", 50L }, { "i500", 25L }, { "i501", 5L }, { "i502", 2L }, { "i504", 10L }, { "i505", "5003" }
			};
		}

		/// <summary>The spending (dollars) each VIP tier needs, from tier 0 to the top tier the client shows (15).</summary>
		public static readonly long[] VipSpending = { 0, 10, 50, 100, 250, 500, 1000, 2000, 3500, 5000, 7500, 10000, 15000, 20000, 30000, 50000 };

		static Dictionary<string, object> VipTiers()
		{
			var tiers = new Dictionary<string, object>();
			long[] spending = VipSpending;
			for (int t = 0; t < spending.Length; t++)
				tiers[t.ToString(CultureInfo.InvariantCulture)] = new Dictionary<string, object>
				{
					{ "i3249", spending[t] }, { "i3250", (long)(10 * t) }, { "i3251", (long)(10 * t) }, { "i3252", (long)(5 * t) },
					{ "i3253", (long)t }, { "i3254", (long)t }, { "i3255", (long)(5 * t) }, { "i3259", t.ToString(CultureInfo.InvariantCulture) }
				};
			return tiers;
		}

		/// <summary>
		/// The first connection of a day (after the day the player was made) brings the daily bonus ("i805" the day, then each day's reward: "i355" "i17"
		/// for gems or "i22" for gold, "i806" the amount), and the reward is the player's at once. Days in a row count
		/// up to the fifth; a day missed starts again.
		/// </summary>
		static Dictionary<string, object> DailyBonus(GameServer server, PlayerState player)
		{
			string day = Day(server.Now, 0);
			if (player.BonusDay == day) return null;
			player.BonusStreak = player.BonusDay == Day(server.Now, -1) ? Math.Min(player.BonusStreak + 1, 5) : 1;
			player.BonusDay = day;

			string[] dayKeys = { "i218", "i219", "i220", "i221", "i222" };
			var rewards = new[] { ("i22", 100L), ("i22", 200L), ("i22", 300L), ("i22", 500L), ("i17", 5L) };
			var bonus = new Dictionary<string, object> { { "i805", dayKeys[player.BonusStreak - 1] } };
			for (int d = 0; d < dayKeys.Length; d++)
				bonus[dayKeys[d]] = new Dictionary<string, object> { { "i355", rewards[d].Item1 }, { "i806", rewards[d].Item2.ToString(CultureInfo.InvariantCulture) } };
			player.AddStat(rewards[player.BonusStreak - 1].Item1, rewards[player.BonusStreak - 1].Item2);
			return bonus;
		}

		/// <summary>The UTC day of a server time, days later (or earlier), as yyyy-MM-dd.</summary>
		static string Day(long time, int days) =>
			DateTimeOffset.FromUnixTimeSeconds(time).UtcDateTime.Date.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

		#endregion

		#region Poll, chat, housekeeping

		/// <summary>
		/// Energy, stamina and health grow by a point each interval up to their caps; a stat at its cap waits, and
		/// starts its interval again once spent. Other requests call this before spending them.
		/// </summary>
		public static void Regenerate(GameServer server, PlayerState player)
		{
			Grow(server, player, "i99", "i102", EnergyRegen);
			Grow(server, player, "i16", "i101", StaminaRegen);
			Grow(server, player, "i20", "i100", HealthRegen);
		}

		static void Grow(GameServer server, PlayerState player, string stat, string cap, int interval)
		{
			long now = server.Now;
			string key = "regen." + stat;
			long since = player.Extra.TryGetValue(key, out object t) ? Convert.ToInt64(t, CultureInfo.InvariantCulture) : now;
			if (player.Stat(stat) >= player.Stat(cap))
			{
				player.Extra[key] = now;
				return;
			}
			long points = (now - since) / interval;
			if (points <= 0) return;
			player.SetStat(stat, Math.Min(player.Stat(cap), player.Stat(stat) + points));
			player.Extra[key] = since + points * interval;
		}

		/// <summary>Seconds to a stat's next point; 0 at its cap.</summary>
		static long Remaining(GameServer server, PlayerState player, string stat, int interval)
		{
			if (player.Stat(stat) >= player.Stat(stat == "i99" ? "i102" : stat == "i16" ? "i101" : "i100")) return 0;
			long since = Convert.ToInt64(player.Extra["regen." + stat], CultureInfo.InvariantCulture);
			return Math.Max(1, interval - (server.Now - since));
		}

		/// <summary>
		/// pl: what changes while the player waits (cData.UpdateUserData reads it): energy, stamina and health as they
		/// regenerate, with the seconds to their next points, and gold, gems, level, experience and army capacity as they are now.
		/// </summary>
		static Dictionary<string, object> Poll(Request request)
		{
			PlayerState player = request.Player;
			Regenerate(request.Server, player);
			var reply = new Dictionary<string, object>();
			foreach (string key in new[] { "i99", "i16", "i20", "i22", "i17", "i28", "i34", "i349" }) reply[key] = player.Stat(key);
			reply["i260"] = Remaining(request.Server, player, "i99", EnergyRegen);
			reply["i259"] = Remaining(request.Server, player, "i16", StaminaRegen);
			reply["i258"] = Remaining(request.Server, player, "i20", HealthRegen);
			SocialRequests.AddPackages(player, reply);
			InboxRequests.AddMessages(player, reply);
			BattleRequests.AddNews(player, request["newsTime"], reply);
			return reply;
		}

		/// <summary>
		/// chat/get_messages: the lines of each channel the player has not had yet: the world's ("i372") and, in an
		/// alliance, the alliance's ("i534"); on a first fetch, the last ones the client keeps.
		/// </summary>
		static Dictionary<string, object> GetChatMessages(Request request)
		{
			PlayerState player = request.Player;
			// The device's first fetch since it connected starts from the last lines, as the client's own first call would.
			bool first = player.Extra.Remove("chat.first") | request["first"] == "5002";
			List<Dictionary<string, object>> chat = request.Server.WorldChat;
			if (first) player.ChatCursor = Math.Max(0, chat.Count - ChatKept);
			var messages = chat.Skip(Math.Min(player.ChatCursor, chat.Count)).Cast<object>().ToList();
			player.ChatCursor = chat.Count;

			var allianceMessages = new List<object>();
			string guildId = Convert.ToString(player.Stats.TryGetValue("i451", out object g) ? g : "", CultureInfo.InvariantCulture);
			if (SocialRequests.Alliance(request.Server, guildId) != null)
			{
				List<object> lines = AllianceChat(request.Server, guildId);
				string cursor = "chat." + guildId;
				long seen = first ? Math.Max(0, lines.Count - ChatKept) : player.Extra.TryGetValue(cursor, out object c) ? Convert.ToInt64(c, CultureInfo.InvariantCulture) : 0;
				allianceMessages = lines.Skip((int)Math.Min(seen, lines.Count)).ToList();
				player.Extra[cursor] = (long)lines.Count;
			}
			return new Dictionary<string, object> { { "i372", messages }, { "i534", allianceMessages } };
		}

		/// <summary>The lines of an alliance's chat, oldest first.</summary>
		public static List<object> AllianceChat(GameServer server, string guildId)
		{
			if (!(server.Shared.TryGetValue("chat.alliances", out object a) && a is Dictionary<string, object> chats))
				server.Shared["chat.alliances"] = chats = new Dictionary<string, object>();
			if (!(chats.TryGetValue(guildId, out object l) && l is List<object> lines)) chats[guildId] = lines = new List<object>();
			return lines;
		}

		/// <summary>
		/// chat/set_message: the line goes to its channel ("1" the world, "2" the player's alliance), as "i31" name,
		/// "i371" text, "i59" time; "/report NAME" is a report, kept apart. The reply brings the new lines.
		/// </summary>
		static Dictionary<string, object> SetChatMessage(Request request)
		{
			PlayerState player = request.Player;
			GameServer server = request.Server;
			string text = request["msg"] ?? "";
			var line = new Dictionary<string, object>
			{
				{ "i31", player.Name }, { "i371", text }, { "i59", request.Now.ToString(CultureInfo.InvariantCulture) },
				{ "i28", player.Stat("i28") }, { "i3290", player.Stat("i3290") }
			};
			string guildId = Convert.ToString(player.Stats.TryGetValue("i451", out object g) ? g : "", CultureInfo.InvariantCulture);
			if (text.StartsWith("/report ", StringComparison.Ordinal))
			{
				if (!(server.Shared.TryGetValue("chat.reports", out object r) && r is List<object> reports)) server.Shared["chat.reports"] = reports = new List<object>();
				reports.Add(line);
			}
			else if (request["channel"] == "2")
			{
				if (SocialRequests.Alliance(server, guildId) == null) return GameServer.Error("E-3");
				AllianceChat(server, guildId).Add(line);
			}
			else server.WorldChat.Add(line);
			Dictionary<string, object> reply = GetChatMessages(request);
			reply["i368"] = "5003";   // not taken as spam
			return reply;
		}

		/// <summary>hk/f: the housekeeping ping; nothing to answer.</summary>
		static Dictionary<string, object> HouseKeeping(Request request) => new Dictionary<string, object>();

		#endregion
	}
}
