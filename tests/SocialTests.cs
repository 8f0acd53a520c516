/*
 * Plays several devices against one GameServer, each a GameSession run in turn, to check chat
 * channels, gifts, private messages and the Hall of Legends as each user sees them. Devices owns
 * the server and the single live session. Tests reach a device through the function Devices hands
 * them, which restarts that device's game on its kept folder. Ally writes alliances straight into
 * the server's data, and Rows reads a grid's visible labels in order so whole lists can be
 * compared at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Chat by channel, the inbox and private messages, gifts, and the Hall of Legends, with two devices on one server.</summary>
	public class SocialTests
	{
		const string Hud = "UIRoot/Camera/HUD";
		const string Camera = "UIRoot/Camera/HUD/camera/";
		const string Compose = Camera + "SocialMessageDisplay";

		/// <summary>Runs each device's part in turn on one server; a device keeps its folder between its parts.</summary>
		internal static void Devices(Action<GameServer, Func<int, GameSession>> play)
		{
			var server = new GameServer();
			server.Start(0);
			var folders = new Dictionary<int, string>();
			GameSession current = null;
			try
			{
				// Each call to device(n) closes whatever session is open, then starts device n
				// with the folder it used last, or with a new folder on its first call. The folder
				// is recorded so that a later call resumes the same player.
				play(server, device =>
				{
					current?.Dispose();
					current = new GameSession(server: server, dataDir: folders.TryGetValue(device, out string dir) ? dir : null);
					folders[device] = current.DataDir;
					// The session is returned only once the main screen shows, so callers may tap
					// at once.
					current.WaitForMainScreen();
					return current;
				});
			}
			finally
			{
				// The finally block runs even when an assertion throws, so the last session is
				// disposed and the server stopped.
				current?.Dispose();
				server.Stop();
			}
		}

		/// <summary>
		/// Single fails unless exactly one player on the server has that name.
		/// </summary>
		internal static PlayerState Named(GameServer server, string name) => server.Players.Values.Single(p => p.Name == name);

		/// <summary>The players join an alliance the server holds (the first leads it), open ("1") or by request ("2").</summary>
		internal static void Ally(GameServer server, string guildId, string name, string status, params string[] players)
		{
			// The alliance entry's i458 is the first player, and its i455 and i3298 both start at
			// 0.
			SocialRequests.Alliances(server)[guildId] = new Dictionary<string, object>
			{
				{ "i451", guildId }, { "i452", name }, { "i454", "" }, { "i458", players[0] }, { "i3295", status }, { "i455", 0L }, { "i3298", 0L }
			};
			foreach (string p in players)
			{
				var stats = Named(server, p).Stats;
				// Each member's stats carry the alliance's id, name and status; i484 is "1" for
				// the first player and "3" for the others.
				stats["i451"] = guildId; stats["i452"] = name; stats["i3295"] = status; stats["i484"] = p == players[0] ? "1" : "3";
			}
		}

		/// <summary>What the user sees of a label in each row of a list, in the list's order (null where it is hidden).</summary>
		internal static List<string> Rows(string grid, string label) =>
			Host.Player.FindPath(grid).transform.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy)
				.Select(c => c.Find(label)).Select(l => l != null && l.gameObject.activeInHierarchy ? Host.Player.Seen(l.gameObject) : null).ToList();

		const string Chat = Camera + "Chat";

		/// <summary>
		/// Assumes the chat is already open on the channel the line is meant for.
		/// </summary>
		static void Say(GameSession game, string text) =>
			game.Do("type " + Chat + "/sendChatTextLbl " + text, "tap " + Chat + " eChat.sendMessage", "wait 1");

		[Fact]
		public void EachChannelsLinesReachWhoMayReadThem()
		{
			Devices((server, device) =>
			{
				string nameA = device(1).Seen(Hud + "/playerNameLbl");
				string nameB = device(2).Seen(Hud + "/playerNameLbl");
				string nameC = device(3).Seen(Hud + "/playerNameLbl");
				// B leads Iron Wolves with A in it, while C alone leads Red Hawks, so C shares
				// world chat with both but no alliance chat.
				Ally(server, "G1", "Iron Wolves", "1", nameB, nameA);
				Ally(server, "G2", "Red Hawks", "1", nameC);

				GameSession b = device(2);
				b.Do("tap " + Hud + " eHUDClick.ChatClicked");
				Say(b, "hello world");
				b.Do("tap " + Chat + " eChat.allianceChatClicked");
				Say(b, "wolves only");
				// B's alliance tab shows only its alliance line, not the world one.
				Assert.Equal(new[] { nameB + ":wolves only" }, Rows(Chat + "/chatGrid", "chatMessageLbl"));

				GameSession a = device(1);
				a.Do("wait 10", "tap " + Hud + " eHUDClick.ChatClicked");
				Assert.Equal(new[] { nameB + ":hello world" }, Rows(Chat + "/chatGrid", "chatMessageLbl"));
				a.Do("tap " + Chat + " eChat.allianceChatClicked");
				Assert.Equal(new[] { nameB + ":wolves only" }, Rows(Chat + "/chatGrid", "chatMessageLbl"));

				// a report is no line of the chat
				a.Do("tap " + Chat + " eChat.worldChatClicked", "tap " + Chat + "/chatGrid/chatMessage eChatMessage.OnClick", "tap " + Chat + " eChat.reportUser",
					"tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 1");
				// The report leaves the world list unchanged and adds one entry to the server's
				// shared chat.reports list.
				Assert.Equal(new[] { nameB + ":hello world" }, Rows(Chat + "/chatGrid", "chatMessageLbl"));
				Assert.Single((List<object>)server.Shared["chat.reports"]);

				GameSession c = device(3);
				c.Do("wait 10", "tap " + Hud + " eHUDClick.ChatClicked");
				Assert.Equal(new[] { nameB + ":hello world" }, Rows(Chat + "/chatGrid", "chatMessageLbl"));
				c.Do("tap " + Chat + " eChat.allianceChatClicked");
				// C's alliance is Red Hawks, which heard nothing, so its list is empty.
				Assert.Empty(Rows(Chat + "/chatGrid", "chatMessageLbl"));
			});
		}

		[Fact]
		public void AnOpenChatKeepsItsLastLinesWhenSeveralArriveAtOnce()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// Adds a line straight to the server's world chat, stamped with the server's current
			// time.
			void Line(int n) => game.Server.WorldChat.Add(new Dictionary<string, object>
				{ { "i31", "Rival" }, { "i371", "line " + n }, { "i59", game.Server.Now.ToString() }, { "i28", 1L }, { "i3290", 0L } });
			for (int n = 1; n <= StartRequests.ChatKept; n++) Line(n);
			game.Do("tap " + Hud + " eHUDClick.ChatClicked", "wait 10");
			Assert.Equal(StartRequests.ChatKept, Rows(Chat + "/chatGrid", "chatMessageLbl").Count);

			for (int n = StartRequests.ChatKept + 1; n <= StartRequests.ChatKept + 3; n++) Line(n);
			game.Do("wait 10");
			List<string> rows = Rows(Chat + "/chatGrid", "chatMessageLbl");
			Assert.Equal(StartRequests.ChatKept, rows.Count);
			Assert.Equal("Rival:line 4", rows.First());
			Assert.Equal("Rival:line " + (StartRequests.ChatKept + 3), rows.Last());
		}

		[Fact]
		public void AGiftSaysWhoItIsFrom()
		{
			Devices((server, device) =>
			{
				GameSession a = device(1);
				a.Do("tap " + Hud + " eHUDClick.ChatClicked");
				// A speaks in world chat so that B has a line of A's to tap.
				Say(a, "anyone there?");
				GameSession b = device(2);
				string nameB = b.Seen(Hud + "/playerNameLbl");
				b.Do("wait 10", "tap " + Hud + " eHUDClick.ChatClicked", "tap " + Chat + "/chatGrid/chatMessage eChatMessage.OnClick", "tap " + Chat + " eChat.sendGift", "wait 1");

				a = device(1);
				// Back on A, the gift icon on the map opens the gifts list, and the card's title
				// names B.
				a.Do("wait 2", "tap World/isoLayer/isoPopupLayer/giftIcon", "tap " + Camera + "Gifts/giftGrid/GiftCard eGifts.GiftCardClicked", "wait 1");
				Assert.Equal("Gift from " + nameB, a.Seen(Camera + "Gifts/GiftOpened/titleLbl"));
			});
		}

		[Fact]
		public void APrivateMessageReachesItsRecipientWhoRepliesToIt()
		{
			Devices((server, device) =>
			{
				GameSession a = device(1);
				string nameA = a.Seen(Hud + "/playerNameLbl");
				GameSession b = device(2);
				string nameB = b.Seen(Hud + "/playerNameLbl");

				a = device(1);
				a.Do("tap " + Hud + " eHUDClick.InboxClicked", "tap " + Camera + "Inbox eInbox.NewMessage");
				// the text left empty shows its placeholder, and nothing is sent
				a.Do("type " + Compose + "/newToNameLbl Nobody", "type " + Compose + "/newSubjectContentLbl Hello", "wait 1");
				Assert.Equal("Enter message", a.Seen(Compose + "/newMessageContentLbl"));
				a.Do("tap " + Compose + " eSocialMessageDisplay.SendNewMessage", "wait 1");
				// No pm/send_pm request is counted, so the empty text is stopped on the device.
				Assert.Equal(0, a.Requests("pm/send_pm"));

				a.Do("type " + Compose + "/newMessageContentLbl Hi there", "tap " + Compose + " eSocialMessageDisplay.SendNewMessage", "wait 1");
				Assert.Equal("Playername not found", a.Seen(Camera + "CommonDialog/text"));
				// OK brings the draft back: to B it goes
				a.Do("tap " + Camera + "CommonDialog eCommonDialog.CommonDialogButtonTapped", "wait 1");
				// The recipient's name is replaced, while the subject and text kept from the draft
				// go with it.
				a.Do("type " + Compose + "/newToNameLbl " + nameB, "tap " + Compose + " eSocialMessageDisplay.SendNewMessage", "wait 1");
				Assert.Equal("Message sent", a.Seen(Camera + "MessageSent/mainTextTxtLbl"));

				b = device(2);
				b.Do("wait 2", "tap " + Hud + " eHUDClick.InboxClicked");
				const string Cell = Camera + "Inbox/newsGrid/SocialMessageCell";
				Assert.Equal(nameA, b.Seen(Cell + "/fromNameLbl"));
				b.Do("tap " + Cell + " eSocialMessage.ViewMessage");
				Assert.Equal("Hi there", b.Seen(Compose + "/receivedMessageContentLbl"));
				b.Do("tap " + Compose + " eSocialMessageDisplay.ReplyToMessage", "type " + Compose + "/newMessageContentLbl Fine",
					"tap " + Compose + " eSocialMessageDisplay.SendNewMessage", "wait 1");

				a = device(1);
				a.Do("wait 2", "tap " + Hud + " eHUDClick.InboxClicked");
				// The reply comes back with Re: before A's original subject, Hello.
				Assert.Equal("Re: Hello", a.Seen(Cell + "/subjectContentLbl"));
				// Once A has opened the inbox, A's inbox extra on the server holds no entries.
				Assert.Empty((Dictionary<string, object>)Named(server, nameA).Extra["inbox"]);
			});
		}

		[Fact]
		public void TheHallOfLegendsRanksThePlayersThenTheAlliances()
		{
			Devices((server, device) =>
			{
				string nameB = device(2).Seen(Hud + "/playerNameLbl");
				string nameC = device(3).Seen(Hud + "/playerNameLbl");
				GameSession a = device(1);
				string nameA = a.Seen(Hud + "/playerNameLbl");
				// Honor i3245 is 50 for B and 20 for A, with none set for C, which orders the
				// board B, A, C, with C at 0.
				Named(server, nameB).SetStat("i3245", 50);
				Named(server, nameA).SetStat("i3245", 20);
				Ally(server, "G1", "Iron Wolves", "1", nameA);
				Ally(server, "G2", "Red Hawks", "1", nameB, nameC);
				// Alliance scores sum their members' i3298: Iron Wolves has 30, and Red Hawks has
				// 10 + 5 = 15.
				Named(server, nameA).SetStat("i3298", 30);
				Named(server, nameB).SetStat("i3298", 10);
				Named(server, nameC).SetStat("i3298", 5);

				const string Menu = Camera + "HallOfLegendsMenu";
				const string Grid = Menu + "/grid";
				a.Do("tap " + Hud + " eHUDClick.LeaderboardClicked", "wait 1");
				Assert.Equal(new[] { nameB, nameA, nameC }, Rows(Grid, "PlayerName"));
				Assert.Equal(new[] { "50", "20", "0" }, Rows(Grid, "HonorPts"));
				// another player's row has scout and champions; the player's own has neither
				Assert.Equal(new[] { true, false, true }, Rows(Grid, "ScoutButton").Select(b => b != null));
				Assert.Equal(new[] { true, false, true }, Rows(Grid, "ChampionsButton").Select(b => b != null));
				// a row's champions are that player's, by slot
				PlayerState b = Named(server, nameB);
				// B is given a Frost Archer hero (3002) in champion slot i2005; B's row is the
				// first on the board, #1.
				string hero = b.NewId("H");
				b.Heroes[hero] = KingdomRequests.NewHero(server.Catalog, "3002");
				b.Champions["i2005"] = hero;
				a.Do("tap " + Grid + "/HallOfLegendsCellHonor#1 eHallOfLegendsHonorPointsCell.ViewChampionsClicked", "wait 2");
				Assert.Equal("Frost Archer", a.Seen(Camera + "ViewChampionsDialog/championCardList2/heroName"));
				a.Do("tap " + Camera + "ViewChampionsDialog eViewChampionsDialog.CloseButtonTapped", "wait 1");

				a.Do("tap " + Menu + " eHallOfLegends.NextClicked", "wait 1");
				Assert.Equal(new[] { "Iron Wolves", "Red Hawks" }, Rows(Grid, "allianceName"));
				Assert.Equal(new[] { "30", "15" }, Rows(Grid, "honorPointsNumeral"));

				// Prev leads back to the players' board with the same order.
				a.Do("tap " + Menu + " eHallOfLegends.PrevClicked", "wait 1");
				Assert.Equal(new[] { nameB, nameA, nameC }, Rows(Grid, "PlayerName"));
			});
		}

		[Fact]
		public void TheHallOfLegendsArrowsLeadFromThePlayersBoardToTheAlliancesAndBack()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// One alliance for the single player is enough for the alliance board to have a row.
			Ally(game.Server, "G1", "Iron Wolves", "1", game.Seen(Hud + "/playerNameLbl"));
			const string Menu = Camera + "HallOfLegendsMenu/";
			game.Do("tap " + Hud + " eHUDClick.LeaderboardClicked", "wait 1");
			// On the players' board the right arrow is hidden, so Prev, the left arrow, is the way
			// to the alliances.
			Assert.Null(game.Seen(Menu + "rightButton"));
			game.Do("tap " + Menu + "leftButton eHallOfLegends.PrevClicked", "wait 1");
			Assert.Equal(new[] { "Iron Wolves" }, Rows(Menu + "grid", "allianceName"));
			// On the alliance board the left arrow is hidden in turn, and the right one returns to
			// the honor points board.
			Assert.Null(game.Seen(Menu + "leftButton"));
			game.Do("tap " + Menu + "rightButton eHallOfLegends.NextClicked", "wait 1");
			Assert.Equal("Honor points", game.Seen(Menu + "dialogTitle"));
			Assert.NotNull(game.Seen(Menu + "leftButton"));
		}
	}
}
