using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Xunit;
using static Tests.SocialTests;

namespace Tests
{
	/// <summary>The alliance screens from the HUD's embassy button, with a leader's and a member's devices on one server.</summary>
	public class AllianceTests
	{
		const string Hud = "UIRoot/Camera/HUD";
		/// <summary>
		/// Ends in a slash, so names under it are appended directly, while Hud gets "/" added at
		/// each use.
		/// </summary>
		const string Camera = "UIRoot/Camera/HUD/camera/";
		const string Embassy = Camera + "AllianceEmbassy/";
		const string MyAlliance = Embassy + "MyAllianceInfoMenu";
		/// <summary>
		/// This is the dialog under the HUD camera; some assertions read
		/// "UIRoot/Camera/CommonDialog" instead, a different object path.
		/// </summary>
		const string Dialog = Camera + "CommonDialog";

		static string Name(GameSession game) => game.Seen(Hud + "/playerNameLbl");

		/// <summary>A player the server holds at a level, with gems to spend.</summary>
		static void Raise(GameServer server, string name, long level, long gems = 20)
		{
			// The level and the gems go to two separate stats of the named player; gems default to
			// 20 when not given.
			Named(server, name).SetStat("i28", level);
			Named(server, name).SetStat("i17", gems);
		}

		/// <summary>
		/// The trailing wait lets the embassy's reply arrive before anything on it is read.
		/// </summary>
		static void OpenEmbassy(GameSession game) => game.Do("tap " + Hud + " eHUDClick.AllianceEmbassyClicked", "wait 1");

		static void Ok(GameSession game) => game.Do("tap " + Dialog + " eCommonDialog.CommonDialogButtonTapped", "wait 1");

		[Fact]
		public void TheHudsButtonOpensTheEmbassyWhereALeaderCreatesAnAlliance()
		{
			// Device 1 is refused at first and then raised to level 5 with 80 gems, which is the
			// threshold the dialog text names.
			Devices((server, device) =>
			{
				GameSession a = device(1);
				OpenEmbassy(a);
				a.Do("tap " + Embassy + "CreateOrJoinAllianceMenu eCreateOrJoinAlliance.CreateAllianceClicked");
				Assert.Equal("You need level 5 to create an alliance.", a.Seen("UIRoot/Camera/CommonDialog/text"));

				Raise(server, Name(a), 5, 80);
				// The session is taken again from device(1) after Raise, so the retry runs with
				// the server's new stats.
				a = device(1);
				OpenEmbassy(a);
				a.Do("tap " + Embassy + "CreateOrJoinAllianceMenu eCreateOrJoinAlliance.CreateAllianceClicked",
					"type " + Embassy + "CreateAllianceMenu/guildName Iron Wolves", "tap " + Embassy + "CreateAllianceMenu eCreateAlliance.CreateClicked", "wait 1",
					"tap " + Embassy + "CreateAllianceMenu eCreateAlliance.AllianceCreatedOKClicked", "wait 1");
				// 80 gems before, "30" after: the test expects creating an alliance to take 50.
				Assert.Equal("30", a.Seen(Hud + "/diamonds"));
				Assert.Equal("Iron Wolves", a.Seen(MyAlliance + "/AllianceName"));
				Assert.Equal(Name(a), a.Seen(MyAlliance + "/leaderName"));
				Assert.Equal("Warlord", a.Seen(MyAlliance + "/playerTitle"));
			});
		}

		[Fact]
		public void AnAllianceIsFoundAndAskedToJoinAndItsLeaderAnswers()
		{
			Devices((server, device) =>
			{
				string leader = Name(device(1));
				string member = Name(device(2));
				string other = Name(device(3));
				// Only the leader is in G1; member and other are raised to level 2 so both can
				// search and ask to join.
				Ally(server, "G1", "Iron Wolves", "2", leader);
				Raise(server, member, 2);
				Raise(server, other, 2);

				const string Search = Embassy + "SearchAlliances";
				// Devices 2 and 3 go through the same steps in turn: a two-letter search is
				// refused, then "Iron" finds the one alliance and a join request is sent with a
				// message.
				foreach (int asking in new[] { 2, 3 })
				{
					GameSession m = device(asking);
					OpenEmbassy(m);
					m.Do("tap " + Embassy + "CreateOrJoinAllianceMenu eCreateOrJoinAlliance.JoinAllianceClicked", "wait 1",
						"type " + Search + "/searchField Ir", "tap " + Search + " eSearchAlliances.SearchClicked", "wait 1");
					Assert.Equal("Alliance name short", m.Seen(Dialog + "/text"));
					Ok(m);
					m.Do("type " + Search + "/searchField Iron", "tap " + Search + " eSearchAlliances.SearchClicked", "wait 1");
					Assert.Equal(new[] { "Iron Wolves" }, Rows(Search + "/grid", "allianceName"));
					m.Do("tap " + Search + "/grid/MemberCellSearchAlliance eMemberCellSearchAlliances.InfoButtonClicked", "wait 1");
					Assert.Equal(leader, m.Seen(Camera + "AllianceInfo/leaderName"));
					m.Do("tap " + Camera + "AllianceInfo eAllianceInfo.JoinClicked", "type " + Camera + "AllianceMessageDialog/messageInput Let me in",
						"tap " + Camera + "AllianceMessageDialog eAllianceMessageDialog.SubmitClicked", "wait 1");
					Assert.Equal("Request sent", m.Seen(Dialog + "/text"));
				}

				// the leader accepts the first and rejects the second
				GameSession l = device(1);
				// The wait lets both requests reach the leader's inbox first.
				l.Do("wait 2", "tap " + Hud + " eHUDClick.InboxClicked");
				const string Inbox = Camera + "Inbox/newsGrid/";
				// Rows lists other before member: device 3 asked last and is shown first.
				Assert.Equal(new[] { other, member }, Rows(Camera + "Inbox/newsGrid", "fromNameLbl"));
				// The "#2" cell is the second row, member's request, which is accepted; the
				// unsuffixed first row, other's request, is then rejected.
				l.Do("tap " + Inbox + "SocialMessageCell#2 eSocialMessage.ViewMessage");
				Assert.Equal("Let me in", l.Seen(Camera + "SocialMessageDisplay/allianceReqMessageLbl"));
				l.Do("tap " + Camera + "SocialMessageDisplay eSocialMessageDisplay.AcceptAllianceJoinRequest", "wait 1");
				Assert.Equal("Request accepted", l.Seen(Dialog + "/text"));
				Ok(l);
				l.Do("tap " + Inbox + "SocialMessageCell eSocialMessage.ViewMessage",
					"tap " + Camera + "SocialMessageDisplay eSocialMessageDisplay.RejectAllianceJoinRequest", "wait 1");
				Assert.Equal("Request rejected", l.Seen(Dialog + "/text"));
				Ok(l);
				l.Do("tap " + Camera + "Inbox eInbox.closeClicked");
				OpenEmbassy(l);
				Assert.Equal(new[] { leader, member }, Rows(MyAlliance + "/grid", "memberName"));

				// The member's and the other's sessions each wait before opening the embassy, so
				// the accept and the reject have reached them.
				GameSession m2 = device(2);
				m2.Do("wait 3");
				OpenEmbassy(m2);
				Assert.Equal(new[] { leader, member }, Rows(MyAlliance + "/grid", "memberName"));

				GameSession o = device(3);
				o.Do("wait 3");
				OpenEmbassy(o);
				// The rejected player still sees the create-or-join menu.
				Assert.Equal("Create alliance", o.Seen(Embassy + "CreateOrJoinAllianceMenu/CreateBtnLabel"));
			});
		}

		/// <summary>The leader opens a member's record in My Alliance and taps one of its buttons.</summary>
		static void OnMember(GameSession leader, string button)
		{
			// Row "#2" is the member: the leader's own record is the first row of the grid, as the
			// tests' Rows checks show.
			OpenEmbassy(leader);
			leader.Do("tap " + MyAlliance + "/grid/MyAllianceMembersCell#2 eMyAllianceMembersCell.InfoClicked", "wait 1",
				"tap " + MyAlliance + "/MemberInfoDialog eMemberInfo." + button, "wait 1");
		}

		[Fact]
		public void TheLeaderPromotesDemotesAndKicksAMember()
		{
			Devices((server, device) =>
			{
				string leader = Name(device(1));
				string member = Name(device(2));
				Ally(server, "G1", "Iron Wolves", "1", leader, member);
				// The named player gets a value on one more stat before the promote step.
				Named(server, member).SetStat("i3245", 50);

				GameSession l = device(1);
				OnMember(l, "PromoteClicked");
				Assert.Equal("Promoted", l.Seen("UIRoot/Camera/CommonDialog/title"));
				Assert.Equal(member + " has been promoted.", l.Seen("UIRoot/Camera/CommonDialog/text"));
				l.Do("tap UIRoot/Camera/CommonDialog eCommonDialog.CommonDialogButtonTapped", "wait 1");
				// The grid's first rank is the leader's, the second the member's.
				Assert.Equal(new[] { "Warlord", "Warchief" }, Rows(MyAlliance + "/grid", "memberRank"));

				GameSession m = device(2);
				m.Do("wait 3");
				// After the wait the member's device shows the promotion as a notice, which is
				// closed before the embassy is opened.
				Assert.Equal("Promotion in alliance", m.Seen(Camera + "KickedOutDialog/title"));
				m.Do("tap " + Camera + "KickedOutDialog eNotificationDialog.Close");
				OpenEmbassy(m);
				Assert.Equal("Warchief", m.Seen(MyAlliance + "/playerTitle"));

				l = device(1);
				OnMember(l, "DemoteClicked");
				l.Do("tap UIRoot/Camera/CommonDialog eCommonDialog.CommonDialogButtonTapped", "wait 1");
				Assert.Equal(new[] { "Warlord", "Warrior" }, Rows(MyAlliance + "/grid", "memberRank"));
				// My Alliance is closed here because OnMember opens the embassy again itself.
				l.Do("tap " + MyAlliance + " eMyAlliance.CloseClicked");
				OnMember(l, "KickClicked");
				Assert.Equal("The member has been kicked from the alliance.", l.Seen(Dialog + "/text"));
				Ok(l);
				// After the kick only the leader remains in the grid.
				Assert.Equal(new[] { leader }, Rows(MyAlliance + "/grid", "memberName"));

				m = device(2);
				m.Do("wait 3");
				// the demotion's notice, and over it the kick's
				Assert.Equal("Demotion in alliance", m.Seen(Camera + "KickedOutDialog/title"));
				Assert.Equal("You have been kicked: Iron Wolves", m.Seen(Camera + "KickedOutDialog#2/message"));
			});
		}

		[Fact]
		public void TheLeaderMessagesTheMembersAndSendsASupply()
		{
			Devices((server, device) =>
			{
				string leader = Name(device(1));
				string member = Name(device(2));
				Ally(server, "G1", "Iron Wolves", "1", leader, member);
				const string Message = Camera + "AllianceMessageDialog";

				GameSession l = device(1);
				OpenEmbassy(l);
				// A message to all members comes first, then one to the second row's member alone,
				// so the member's inbox later holds two subjects.
				l.Do("tap " + MyAlliance + " eMyAlliance.MessageAllClicked", "type " + Message + "/subjectInput Rally", "type " + Message + "/messageInput Meet at dawn",
					"tap " + Message + " eAllianceMessageDialog.SubmitClicked", "wait 1");
				Assert.Equal("Your message sent", l.Seen(Dialog + "/text"));
				Ok(l);
				l.Do("tap " + MyAlliance + "/grid/MyAllianceMembersCell#2 eMyAllianceMembersCell.InfoClicked", "wait 1",
					"tap " + MyAlliance + "/MemberInfoDialog eMemberInfo.MessageClicked", "type " + Message + "/subjectInput Orders", "type " + Message + "/messageInput Guard the gate",
					"tap " + Message + " eAllianceMessageDialog.SubmitClicked", "wait 1");
				Assert.Equal("Your message sent", l.Seen(Dialog + "/text"));
				Ok(l);
				// the member renamed since the list came: no player has the name, and the loader goes
				Named(server, member).Stats["i31"] = "Renamed";
				// The member's record dialog is still open here, so the message button is tapped
				// directly without choosing the row again.
				l.Do("tap " + MyAlliance + "/MemberInfoDialog eMemberInfo.MessageClicked", "type " + Message + "/messageInput Still there?",
					"tap " + Message + " eAllianceMessageDialog.SubmitClicked", "wait 1");
				Assert.Equal("Invalid player name", l.Seen(Dialog + "/text"));
				// Seen gives null for an object that is not there: no loader is left up after the
				// error.
				Assert.Null(l.Seen("SNSLoader/SNSLoader"));
				Ok(l);
				// The name is set back so the supply step below reaches an existing player.
				Named(server, "Renamed").Stats["i31"] = member;
				l.Do("tap " + MyAlliance + "/MemberInfoDialog eMemberInfo.CloseClicked", "tap " + MyAlliance + "/grid/MyAllianceMembersCell#2 eMyAllianceMembersCell.SupplyClicked", "wait 1");
				Assert.Equal("Supply sent to " + member + ".", l.Seen("UIRoot/Camera/CommonDialog/text"));

				GameSession m = device(2);
				m.Do("wait 2", "tap " + Hud + " eHUDClick.InboxClicked");
				// Subjects come newest first: "Orders" was sent after "Rally".
				Assert.Equal(new[] { "Orders", "Rally" }, Rows(Camera + "Inbox/newsGrid", "subjectContentLbl"));
				// The gift icon sits in the world layer, not the HUD, and opens the member's gifts
				// screen.
				m.Do("tap " + Camera + "Inbox eInbox.closeClicked", "tap World/isoLayer/isoPopupLayer/giftIcon", "wait 1");
				Assert.Equal("1 supplies unopened", m.Seen(Camera + "Gifts/suppliesUnopenedLbl"));
			});
		}

		[Fact]
		public void TheLeaderRenamesTheAllianceAndEditsItsDescription()
		{
			Devices((server, device) =>
			{
				string leader = Name(device(1));
				Ally(server, "G1", "Iron Wolves", "1", leader);
				// Level 5 with 100 gems is set before the rename.
				Raise(server, leader, 5, 100);
				const string Edit = Embassy + "CreateAllianceMenu";

				GameSession l = device(1);
				OpenEmbassy(l);
				// Manage opens the same create-alliance menu in edit mode; the name "Ir" is
				// refused before any confirmation.
				l.Do("tap " + MyAlliance + " eMyAlliance.ManageClicked", "type " + Edit + "/guildName Ir", "tap " + Edit + " eCreateAlliance.SaveNameClicked", "wait 1");
				Assert.Equal("Alliance name short", l.Seen(Dialog + "/text"));
				Ok(l);
				// A full-length name asks for confirmation through the yes/no dialog before it is
				// saved.
				l.Do("type " + Edit + "/guildName Iron Bears", "tap " + Edit + " eCreateAlliance.SaveNameClicked",
					"tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 1");
				Assert.Equal("Alliance name changed", l.Seen(Dialog + "/text"));
				Ok(l);
				// 100 gems before, "75" after: the test expects the rename to cost 25.
				Assert.Equal("75", l.Seen(Hud + "/diamonds"));

				l.Do("type " + Edit + "/guildDesc We hold the north", "tap " + Edit + " eCreateAlliance.SaveDescClicked", "wait 1");
				Assert.Equal("Alliance desc changed successfully", l.Seen(Dialog + "/text"));
				Ok(l);
				l.Do("tap " + Edit + " eCreateAlliance.CloseClicked");
				Assert.Equal("Iron Bears", l.Seen(MyAlliance + "/AllianceName"));
				// The description is checked in the server's alliance record rather than on
				// screen.
				Assert.Equal("We hold the north", SocialRequests.Alliance(server, "G1")["i454"]);
			});
		}

		[Fact]
		public void MembersLeaveTheLeaderAppointsASuccessorWhoDisbands()
		{
			Devices((server, device) =>
			{
				string leader = Name(device(1));
				string heir = Name(device(2));
				string member = Name(device(3));
				Ally(server, "G1", "Iron Wolves", "1", leader, heir, member);
				const string CreateOrJoin = Embassy + "CreateOrJoinAllianceMenu/CreateBtnLabel";
				const string Leave = MyAlliance + "/LeaveAlliance";

				GameSession m = device(3);
				OpenEmbassy(m);
				// For a plain member Manage leads straight to a leave confirmation; after it the
				// embassy shows the create-or-join menu.
				m.Do("tap " + MyAlliance + " eMyAlliance.ManageClicked", "tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 1");
				Assert.Equal("Leave successful", m.Seen(Dialog + "/text"));
				Ok(m);
				Assert.Equal("Create alliance", m.Seen(CreateOrJoin));

				GameSession l = device(1);
				OpenEmbassy(l);
				l.Do("tap " + MyAlliance + " eMyAlliance.ManageClicked", "tap " + Embassy + "CreateAllianceMenu eCreateAlliance.AppointAndLeaveClicked");
				// With device 3 already gone, the heir is the only one the leader can appoint.
				Assert.Equal(new[] { heir }, Rows(Leave + "/grid", "memberName"));
				l.Do("tap " + Leave + "/grid/LeaveMenuMembersCell eMemberCellLeaveAlliance.SelectedClicked", "tap " + Leave + " eLeaveAlliance.AppointClicked", "wait 1");
				Assert.Equal("Leave successful", l.Seen(Dialog + "/text"));
				Ok(l);
				Assert.Equal("Create alliance", l.Seen(CreateOrJoin));

				GameSession h = device(2);
				// The heir's device shows a notice after the wait, which is closed before the
				// embassy is opened.
				h.Do("wait 3", "tap " + Camera + "KickedOutDialog eNotificationDialog.Close");
				OpenEmbassy(h);
				Assert.Equal(heir, h.Seen(MyAlliance + "/leaderName"));
				// With no other members left to appoint, the heir disbands from the same leave
				// screen.
				h.Do("tap " + MyAlliance + " eMyAlliance.ManageClicked", "tap " + Embassy + "CreateAllianceMenu eCreateAlliance.AppointAndLeaveClicked",
					"tap " + Leave + " eLeaveAlliance.DisbandClicked", "wait 1");
				Assert.Equal("Disband successful", h.Seen(Dialog + "/text"));
				Ok(h);
				Assert.Equal("Create alliance", h.Seen(CreateOrJoin));
				// Disbanding leaves the server with no alliances at all.
				Assert.Empty(SocialRequests.Alliances(server));
			});
		}

		[Fact]
		public void AfterTheHelpMyAllianceCanBeClosedAgain()
		{
			Devices((server, device) =>
			{
				Ally(server, "G1", "Iron Wolves", "1", Name(device(1)));
				GameSession l = device(1);
				OpenEmbassy(l);
				l.Do("tap " + MyAlliance + " eMyAlliance.HelpClicked");
				// While the help is shown My Alliance's close button is gone, and it comes back
				// once the help is closed.
				Assert.Null(l.Seen(MyAlliance + "/closeBtn"));
				Assert.Equal("Warlord", l.Seen(MyAlliance + "/HelpGuideAlliancesDialog/grid/HelpCellAlliances/titleLbl"));
				l.Do("tap " + MyAlliance + "/HelpGuideAlliancesDialog eHelpAlliances.CloseClicked");
				Assert.NotNull(l.Seen(MyAlliance + "/closeBtn"));
			});
		}
	}
}
