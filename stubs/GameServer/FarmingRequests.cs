// Stand-in game server: the farm's requests (plant, harvest, clean, revive) and the seeds in stock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// The farm plots of the player's kingdom hold a crop ("cropItemID", 5010 none) planted at "cropTimeStamp". A
	/// crop is grown after its catalogue "maturityTime" and wilted "wiltTime" after that. Each crop has a stock of
	/// seeds ("maxCount") that a seed a "regenInterval" refills; the stock is kept per player.
	/// </summary>
	public static class FarmingRequests
	{
		const long NoCrop = 5010;

		public static void Register(GameServer server)
		{
			server.Route("POST", "dbpc103/f/{uid}", Plant);
			server.Route("POST", "dbsc103/f/{uid}", Harvest);
			server.Route("GET", "cnc103/f/{uid}/{plotId}/{cropId}/{tranId}", Clean);
			server.Route("GET", "um103/f/{uid}/{itemId}/{potionId}/{target}/{last}", UsePotion);
		}

		/// <summary>The seeds the player has of each crop, as the connection sends them ("i3306": crop -> "i3299" seeds, "i3300" since).</summary>
		public static Dictionary<string, object> SeedStock(GameServer server, PlayerState player)
		{
			var stock = new Dictionary<string, object>();
			foreach (string crop in server.Catalog.OfType(15))
			{
				Seeds(server, player, crop, out long available, out long since);
				stock[crop] = new Dictionary<string, object> { { "i3299", available }, { "i3300", since } };
			}
			return stock;
		}

		/// <summary>The seeds of a crop now, and the time the stock counts from (its last planting, or now when full).</summary>
		static void Seeds(GameServer server, PlayerState player, string crop, out long available, out long since)
		{
			long max = Math.Max(0, server.Catalog.Int(crop, "maxCount"));
			long interval = Math.Max(1, server.Catalog.Int(crop, "regenInterval"));
			available = max;
			since = 0;
			if (player.Extra.TryGetValue("seeds." + crop, out object saved) && saved is Dictionary<string, object> s)
			{
				since = Convert.ToInt64(s["since"], CultureInfo.InvariantCulture);
				available = Math.Min(max, Convert.ToInt64(s["available"], CultureInfo.InvariantCulture) + (server.Now - since) / interval);
			}
		}

		static List<Dictionary<string, object>> Plots(PlayerState player, string ids) =>
			(ids ?? "").Split(',').Where(id => player.Inventory.ContainsKey(id)).Select(id => player.Inventory[id]).ToList();

		static long Crop(Dictionary<string, object> plot) => Convert.ToInt64(plot["cropItemID"], CultureInfo.InvariantCulture);

		static Dictionary<string, object> Transaction(Request request, string tranId) =>
			new Dictionary<string, object> { { "i55", int.TryParse(tranId, out int t) ? t : -1 } };

		/// <summary>
		/// dbpc103/f: plants a crop on empty plots for its seed price each ("i161" "5002" when the player cannot pay or
		/// the stock is short); the reply has the planting time ("i667") and the stock left ("i3299", "i3300").
		/// </summary>
		static Dictionary<string, object> Plant(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string crop = request["item_id"];
			List<Dictionary<string, object>> plots = Plots(player, request["plot_instance_ids"]).Where(p => Crop(p) == NoCrop || Crop(p) <= 0).ToList();
			Dictionary<string, object> reply = Transaction(request, request["tran_id"]);
			Seeds(server, player, crop, out long available, out long since);
			if (plots.Count == 0 || available < plots.Count ||
				!KingdomRequests.Pay(player, Math.Max(0, server.Catalog.Int(crop, "coins")) * plots.Count, Math.Max(0, server.Catalog.Int(crop, "diamonds")) * plots.Count, request["vault_purchase_flag"] == "1"))
			{
				reply["i161"] = "5002";
				return reply;
			}
			foreach (Dictionary<string, object> plot in plots)
			{
				plot["cropItemID"] = long.Parse(crop, CultureInfo.InvariantCulture);
				plot["cropTimeStamp"] = server.Now;
			}
			player.Extra["seeds." + crop] = new Dictionary<string, object> { { "available", available - plots.Count }, { "since", server.Now } };
			reply["i161"] = "5003";
			reply["i667"] = server.Now;
			reply["i3299"] = available - plots.Count;
			reply["i3300"] = server.Now;
			reply["i66"] = KingdomRequests.UserData(player);
			return reply;
		}

		/// <summary>
		/// dbsc103/f: harvests the grown crops for their gold ("income") and experience; wilted ones give nothing and
		/// stay ("i703" their plots). Harvested plots are empty again.
		/// </summary>
		static Dictionary<string, object> Harvest(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			var wilted = new List<object>();
			foreach (string id in (request["plot_instance_ids"] ?? "").Split(','))
			{
				if (!player.Inventory.TryGetValue(id, out Dictionary<string, object> plot) || Crop(plot) == NoCrop) continue;
				string crop = Crop(plot).ToString(CultureInfo.InvariantCulture);
				long age = server.Now - Convert.ToInt64(plot["cropTimeStamp"], CultureInfo.InvariantCulture);
				long maturity = server.Catalog.Int(crop, "maturityTime");
				if (age >= maturity + server.Catalog.Int(crop, "wiltTime"))
				{
					wilted.Add(id);
					continue;
				}
				if (age < maturity) continue;
				player.AddStat("i22", Math.Max(0, server.Catalog.Int(crop, "income")));
				player.AddStat("i34", Math.Max(0, server.Catalog.Int(crop, "experience")));
				plot["cropItemID"] = NoCrop;
				plot["cropTimeStamp"] = 0L;
				Goals.Harvested(server, player, crop);
			}
			Dictionary<string, object> reply = Transaction(request, request["tran_id"]);
			reply["i66"] = KingdomRequests.UserData(player);
			reply["i703"] = wilted;
			return reply;
		}

		/// <summary>cnc103/f: clears a plot's crop (a wilted one).</summary>
		static Dictionary<string, object> Clean(Request request)
		{
			if (request.Player.Inventory.TryGetValue(request["plotId"], out Dictionary<string, object> plot))
			{
				plot["cropItemID"] = NoCrop;
				plot["cropTimeStamp"] = 0L;
			}
			return Transaction(request, request["tranId"]);
		}

		/// <summary>
		/// um103/f: a potion of the player's is used. A regrowth potion revives the crop of the plot named
		/// (um103/f/uid/potion/potion's stack/plot/transaction): it grows again from now ("i667"). An energy potion
		/// (um103/f/uid/potion/stack/5010/1, the refill dialog's) fills the energy ("i4", "i67" the potions left).
		/// </summary>
		static Dictionary<string, object> UsePotion(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string itemId = request["itemId"];
			if (server.Catalog.Int(itemId, "boostCode") == 3)
			{
				StartRequests.Regenerate(server, player);
				if (!KingdomRequests.Drink(server.Catalog, player, itemId, "i99", "i102", out long left)) return GameServer.Error("E-45");
				return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) }, { "i67", left } };
			}
			if (!player.Inventory.TryGetValue(request["potionId"], out Dictionary<string, object> potions) || KingdomRequests.Count(potions) <= 0
				|| !player.Inventory.TryGetValue(request["target"], out Dictionary<string, object> plot))
				return GameServer.Error("E-45");
			potions["i67"] = KingdomRequests.Count(potions) - 1;
			plot["cropTimeStamp"] = server.Now;
			Dictionary<string, object> reply = Transaction(request, request["last"]);
			reply["i667"] = server.Now;
			return reply;
		}
	}
}
