// Stand-in game server: the premium market (the app store's gem packs and the offer, gold for gems), the vault and the specials crates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServerStandIn
{
	/// <summary>
	/// What the player buys with real money or gems beyond the markets' items: the store's gem packs and the catalogue's
	/// limited-time offer, which the connection's reply lists (cInappHelper.LoadInAppData, cOffers) and dap/f grants once
	/// the app store has been paid, with the VIP points and tier the price brings; the gold packs (lc/f); the vault
	/// (bd/f, bw/f); and the specials crates (dpct/f), which give one of their items by the crate's odds.
	/// </summary>
	public static class MarketRequests
	{
		/// <summary>The app store's gem packs: product, the gems it brings, its price in dollars (the VIP points it brings, rounded).</summary>
		static readonly (string Product, string Name, long Gems, double Price)[] GemPacks =
		{
			("gems.pack1", "Handful of Gems", 60, 0.99), ("gems.pack2", "Pouch of Gems", 330, 4.99), ("gems.pack3", "Bag of Gems", 700, 9.99),
			("gems.pack4", "Chest of Gems", 1500, 19.99), ("gems.pack5", "Cart of Gems", 4000, 49.99), ("gems.pack6", "Vault of Gems", 8500, 99.99),
		};
		/// <summary>The catalogue's item type of an offer, and the price of its product.</summary>
		const int OfferType = 14;
		const double OfferPrice = 4.99;
		const int SpecialsCrate = 2;

		public static void Register(GameServer server)
		{
			server.Route("POST", "dap/f", PurchaseInApp);
			server.Route("GET", "lc/f/{uid}/{itemId}", BuyGold);
			server.Route("GET", "bd/f/{uid}/{amount}", Deposit);
			server.Route("GET", "bw/f/{uid}/{amount}", Withdraw);
			server.Route("GET", "dpct/f/{uid}/{crateId}/{tranId}", PurchaseCrate);
		}

		#region Store items and offers

		static string OfferProduct(string offerId) => "offer." + offerId;

		/// <summary>
		/// The player's offer: the catalogue's first offer, from the player's first connection for its life time, until it
		/// is bought; null when there is none.
		/// </summary>
		static string LiveOffer(GameServer server, PlayerState player)
		{
			string offer = server.Catalog.OfType(OfferType).FirstOrDefault();
			if (offer == null || player.Extra.ContainsKey("offer.bought")) return null;
			if (!player.Extra.ContainsKey("offer.start")) player.Extra["offer.start"] = server.Now;
			long start = Convert.ToInt64(player.Extra["offer.start"], CultureInfo.InvariantCulture);
			return server.Now < start + server.Catalog.Int(offer, "offerLifeTime") ? offer : null;
		}

		static Dictionary<string, object> Image(string name) =>
			new Dictionary<string, object> { { "prefab_name", name }, { "bundle_name", name } };

		static Dictionary<string, object> Product(string product, double price, long gems) => new Dictionary<string, object>
		{
			{ "1", new Dictionary<string, object> { { "i3416", 1L }, { "i3412", product }, { "i3413", price }, { "i17", gems }, { "i3415", 0.0 } } }
		};

		/// <summary>
		/// The connection reply's store: "i3418" the items shown (name, description, product group, image), "i3417" each
		/// group's product, price and gems; and the live offer: "i3260" (its item, start time and price), "i3414" its product.
		/// The offer's product is a store item too, after the six packs the premium market shows, so the store knows it.
		/// </summary>
		public static void AddStore(GameServer server, PlayerState player, Dictionary<string, object> reply)
		{
			var shown = new Dictionary<string, object>();
			var products = new Dictionary<string, object>();
			var offers = new List<object>();
			var offerProducts = new Dictionary<string, object>();
			for (int i = 0; i < GemPacks.Length; i++)
			{
				var pack = GemPacks[i];
				string group = "gems" + (i + 1).ToString(CultureInfo.InvariantCulture);
				shown[group] = new Dictionary<string, object>
				{
					{ "i3403", pack.Name }, { "i3408", pack.Gems.ToString(CultureInfo.InvariantCulture) + " gems" }, { "i3411", group }, { "i3406", Image("gems_" + group) }
				};
				products[group] = Product(pack.Product, pack.Price, pack.Gems);
			}
			string offer = LiveOffer(server, player);
			if (offer != null)
			{
				Catalog catalog = server.Catalog;
				shown[offer] = new Dictionary<string, object>
				{
					{ "i3403", catalog.String(offer, "itemName") }, { "i3408", catalog.String(offer, "longDesc") }, { "i3411", offer }, { "i3406", Image("offer_" + offer) }
				};
				products[offer] = Product(OfferProduct(offer), OfferPrice, Math.Max(0, catalog.Int(offer, "rewardDiamonds")));
				offers.Add(new Dictionary<string, object>
				{
					{ "i57", offer }, { "i59", player.Extra["offer.start"] }, { "i3413", OfferPrice.ToString(CultureInfo.InvariantCulture) }
				});
				offerProducts[offer] = new Dictionary<string, object> { { "i3412", OfferProduct(offer) } };
			}
			reply["i3418"] = shown;
			reply["i3417"] = products;
			reply["i3414"] = offerProducts;
			reply["i3260"] = offers;
		}

		/// <summary>
		/// The receipt (JSON of the signed purchase data and its signature) is for this product and transaction, and the
		/// app store was paid: a test armed it (GameServer.ArmNextReceiptForTest), as there is no store to ask.
		/// </summary>
		static bool Paid(GameServer server, string product, string transaction, string receipt)
		{
			try
			{
				using JsonDocument outer = JsonDocument.Parse(receipt ?? "");
				using JsonDocument data = JsonDocument.Parse(outer.RootElement.GetProperty("json").GetString());
				return data.RootElement.GetProperty("productId").GetString() == product && data.RootElement.GetProperty("orderId").GetString() == transaction
					&& server.TakeArmedReceipt();
			}
			catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException || e is ArgumentNullException)
			{
				return false;
			}
		}

		/// <summary>The highest VIP tier whose spending the player's has reached.</summary>
		public static long VipTier(long spending)
		{
			long tier = 0;
			while (tier + 1 < StartRequests.VipSpending.Length && spending >= StartRequests.VipSpending[tier + 1]) tier++;
			return tier;
		}

		/// <summary>
		/// dap/f: a purchase the app store was paid for: a gem pack adds its gems, the offer its gems and gold ("i3272" "5002"
		/// when it has expired or was bought). The price adds to the VIP spending ("i3291"), which may raise the tier
		/// ("i3293"); "i4" has the stats, "i66" no items (the offers give none) and "i542" no VIP gifts. A receipt that
		/// is not the store's for this product and transaction is refused.
		/// </summary>
		static Dictionary<string, object> PurchaseInApp(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			string product = request["productId"];
			string transaction = request["tranId"];
			var reply = new Dictionary<string, object>
			{
				{ "i542", new Dictionary<string, object>() }, { "i66", new Dictionary<string, object>() }
			};
			// A transaction counts once: sent again (the client's retry of a pending purchase), it only brings the stats.
			if (!(player.Extra.TryGetValue("receipts", out object r) && r is List<object> receipts)) player.Extra["receipts"] = receipts = new List<object>();
			if (receipts.Contains(transaction)) return Purchased(player, reply);
			if (!Paid(server, product, transaction, request["receipt"])) return GameServer.Error("E-45");
			receipts.Add(transaction);
			string offer = server.Catalog.OfType(OfferType).FirstOrDefault(o => OfferProduct(o) == product);
			double price;
			if (offer != null)
			{
				if (LiveOffer(server, player) != offer) reply["i3272"] = "5002";
				player.Extra["offer.bought"] = true;
				player.AddStat("i17", Math.Max(0, server.Catalog.Int(offer, "rewardDiamonds")));
				player.AddStat("i22", Math.Max(0, server.Catalog.Int(offer, "rewardCoins")));
				price = OfferPrice;
			}
			else
			{
				var pack = GemPacks.FirstOrDefault(p => p.Product == product);
				if (pack.Product == null) return GameServer.Error("E-45");
				player.AddStat("i17", pack.Gems);
				price = pack.Price;
			}
			player.AddStat("i3291", (long)Math.Round(price));
			player.SetStat("i3290", VipTier(player.Stat("i3291")));
			return Purchased(player, reply);
		}

		static Dictionary<string, object> Purchased(PlayerState player, Dictionary<string, object> reply)
		{
			reply["i3293"] = player.Stat("i3290");
			reply["i3291"] = player.Stat("i3291");
			reply["i4"] = KingdomRequests.UserData(player);
			return reply;
		}

		/// <summary>lc/f: a gold pack of the catalogue (item type 47): its gold for its gems.</summary>
		static Dictionary<string, object> BuyGold(Request request)
		{
			PlayerState player = request.Player;
			Catalog catalog = request.Server.Catalog;
			string itemId = request["itemId"];
			if (catalog.Int(itemId, "itemType") != 47 || !KingdomRequests.Pay(player, 0, Math.Max(0, catalog.Int(itemId, "diamonds"))))
				return GameServer.Error("E-45");
			player.AddStat("i22", Math.Max(0, catalog.Int(itemId, "coins")));
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) } };
		}

		#endregion

		#region Vault

		/// <summary>The vault's fee on a deposit, percent (the settings' "i627").</summary>
		public const int DepositFee = 10;

		/// <summary>bd/f: the amount leaves the player's gold; the vault keeps it less its fee. "i4" has the gold ("i22") and the vault ("i172").</summary>
		static Dictionary<string, object> Deposit(Request request)
		{
			PlayerState player = request.Player;
			long amount = request.Int("amount");
			if (amount <= 0 || !KingdomRequests.Pay(player, amount, 0)) return GameServer.Error("E-45");
			player.AddStat("i172", amount - amount * DepositFee / 100);
			Goals.Deposited(request.Server, player, amount);
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) } };
		}

		/// <summary>bw/f: the amount leaves the vault for the player's gold; more than the vault holds is refused.</summary>
		static Dictionary<string, object> Withdraw(Request request)
		{
			PlayerState player = request.Player;
			long amount = request.Int("amount");
			if (amount <= 0 || !KingdomRequests.Pay(player, amount, 0, true)) return GameServer.Error("E-45");
			player.AddStat("i22", amount);
			return new Dictionary<string, object> { { "i4", KingdomRequests.UserData(player) } };
		}

		#endregion

		#region Specials crates

		/// <summary>
		/// dpct/f: a specials crate (item type 41, crate code 2) for its gems gives one of its items: legendary, epic or rare
		/// by their percentages, else uncommon, then one of that rarity's items. The item joins its stack, or is a new
		/// instance in storage; "i759" names it (item "i57", instance "i58", count "i67", time "i59"), "i4" has the stats.
		/// </summary>
		static Dictionary<string, object> PurchaseCrate(Request request)
		{
			GameServer server = request.Server;
			PlayerState player = request.Player;
			Catalog catalog = server.Catalog;
			string crate = request["crateId"];
			if (catalog.Int(crate, "itemType") != 41 || catalog.Int(crate, "crateCode") != SpecialsCrate) return GameServer.Error("E-45");
			if (!KingdomRequests.Pay(player, 0, Math.Max(0, catalog.Int(crate, "diamonds")))) return GameServer.Error("E-45");

			int roll = Random.Shared.Next(100);
			string rarity = "uncommon";
			foreach (string r in new[] { "legendary", "epic", "rare" })
			{
				int chance = Math.Max(0, catalog.Int(crate, "probability" + char.ToUpperInvariant(r[0]) + r.Substring(1)));
				if (roll < chance) { rarity = r; break; }
				roll -= chance;
			}
			var items = Enumerable.Range(1, 6).Select(i => catalog.String(crate, rarity + "Item" + i)).Where(i => i != null && catalog[i] != null).ToList();
			if (items.Count == 0) return GameServer.Error("E-45");
			string itemId = items[Random.Shared.Next(items.Count)];

			int itemType = catalog.Int(itemId, "itemType");
			string instanceId = KingdomRequests.Stackable(itemType) ? KingdomRequests.StackOf(player, itemId) : null;
			if (instanceId == null)
			{
				instanceId = StartRequests.AddToKingdom(server, player, itemId, -1, -1, 0);
				player.Inventory[instanceId].Remove("x");
				player.Inventory[instanceId].Remove("y");
				player.Inventory[instanceId]["isStored"] = !KingdomRequests.Stackable(itemType);
			}
			Dictionary<string, object> entry = player.Inventory[instanceId];
			entry["i67"] = KingdomRequests.Count(entry) + 1;
			KingdomRequests.ArmyScores(catalog, player);
			return new Dictionary<string, object>
			{
				{ "i55", request.Int("tranId") },
				{ "i4", KingdomRequests.UserData(player) },
				{ "i759", new Dictionary<string, object>
					{ { instanceId, new Dictionary<string, object> { { "i57", itemId }, { "i58", instanceId }, { "i67", entry["i67"] }, { "i59", server.Now } } } } },
			};
		}

		#endregion
	}
}
