using System.Linq;
using System.Text.RegularExpressions;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The account and the profile: the name, the recovery email and PIN, recovery, skill points, the lock code, the level details.</summary>
	public class AccountTests
	{
		const string Camera = "UIRoot/Camera/HUD/camera/";
		const string Common = Camera + "CommonDialog";
		const string Settings = Camera + "Settings";

		/// <summary>Taps a button of the HUD's More tray: settingBtn, statBtn.</summary>
		static void TapMore(GameSession game, string button, string handler) =>
			game.Do("tap UIRoot/Camera/HUD/moreBtn eHUDClick.MoreBtnClicked", "wait 1", "tap UIRoot/Camera/HUD/moreBtnSubset/" + button + " eHUDClick." + handler, "wait 1");

		static void OpenSettings(GameSession game) => TapMore(game, "settingBtn", "SettingsClicked");

		/// <summary>
		/// Each message in CommonDialog is dismissed this way before the test taps into another
		/// dialog, so its text cannot be read by a later assertion.
		/// </summary>
		static void CloseCommonDialog(GameSession game) => game.Do("tap " + Common + " eCommonDialog.CommonDialogButtonTapped");

		[Fact]
		public void FirstRunRegistersTheNameAndGenderFromTheTutorialsNameDialog()
		{
			using var game = new GameSession(tutorialDone: false);
			// The tutorial must reach its continue button first; WaitUntil is given a limit of 90
			// and the test fails if it returns false.
			Assert.True(game.WaitUntil(() => game.Seen(Camera + "Tutorial/continueButton") != null, 90));
			// the tutorial opens its name dialog from its continue button (eTutorial), as after its battle
			game.Do("tap " + Camera + "Tutorial/continueButton eTutorial.ContinueButtonClicked", "wait 1");
			const string Dialog = Camera + "RegisterNameDialog";
			// OK with an empty name must keep the dialog open and show the prompt instead of
			// registering.
			game.Do("tap " + Dialog + "/okBtnLabel eRegisterNameDialog.OkTapped");
			Assert.Equal("Please enter a player name.", game.Seen(Dialog + "/invalidUsernameLabel"));

			game.Do("type " + Dialog + "/usernameInputField Guinevere", "tap " + Dialog + " eRegisterNameDialog.FemaleSelectionButtonTapped",
				"tap " + Dialog + "/okBtnLabel eRegisterNameDialog.OkTapped", "wait 1");
			Assert.Equal("Guinevere", game.Seen("UIRoot/Camera/HUD/playerNameLbl"));
			Assert.Null(game.Seen(Dialog));
			// Single also asserts that registration left exactly one player on the server.
			var player = game.Server.Players.Values.Single();
			Assert.Equal("Guinevere", player.Name);
			Assert.Equal(2, player.Stat("i3311"));
			Assert.Equal(20, player.Stat("i17"));
		}

		[Fact]
		public void RenameRefusesAnInvalidOrTakenNameAndTakesItsGems()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// The names are set straight on the server records: this player's current name and a
			// second player's "Mordred", so the taken-name check has a name to hit.
			game.Server.Players.Values.Single().Stats["i31"] = "Arthur";
			StartRequests.NewPlayer(game.Server, "another device").Stats["i31"] = "Mordred";
			OpenSettings(game);
			game.Do("tap " + Settings + "/renameBtnLabel eSettings.RenameUserTapped", "wait 1");
			const string Dialog = Camera + "RenameDialog";
			// "Art§ur" must be refused for its character and "mordred" as taken, so the taken
			// check has to match "Mordred" in another case; each refusal keeps the dialog open
			// with its label text.
			foreach (var (name, refusal) in new[] { ("Art§ur", "Invalid name"), ("mordred", "Name already taken") })
			{
				game.Do("type " + Dialog + "/usernameInputField " + name, "tap " + Dialog + "/okBtnLabel eRenameDialog.OkTapped", "wait 1");
				Assert.Equal(refusal, game.Seen(Dialog + "/invalidUsernameLabel"));
			}

			game.Do("type " + Dialog + "/usernameInputField Lancelot", "tap " + Dialog + "/okBtnLabel eRenameDialog.OkTapped", "wait 1");
			Assert.Equal("Lancelot", game.Seen("UIRoot/Camera/HUD/playerNameLbl"));
			Assert.Equal("Lancelot", game.Seen(Settings + "/usernameLabel"));
			// The diamonds reading 0 after the accepted rename is what shows the rename took the
			// gems.
			Assert.Equal("0", game.Seen("UIRoot/Camera/HUD/diamonds"));
		}

		[Fact]
		public void RecoveryEmailIsCheckedTakenOverAndShownInTheSettings()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			PlayerState other = StartRequests.NewPlayer(game.Server, "another device");
			other.Stats["i188"] = "merlin@camelot.example";
			const string Dialog = Camera + "SetRecoveryEmailDialog";
			void SetEmail(string email) => game.Do("tap " + Settings + "/setRecoverEmailBtnLabel eSettings.SetRecoveryEmailTapped", "wait 1",
				"type " + Dialog + "/emailInputField " + email, "tap " + Dialog + "/okBtnLabel eSetRecoveryEmailDialog.OkTapped", "wait 1");
			OpenSettings(game);
			// A refused address leaves the email dialog open under the message, which is why it is
			// closed by its own handler after the message.
			SetEmail("arthur@");
			Assert.Equal("Invalid email", game.Seen(Common + "/text"));
			CloseCommonDialog(game);
			game.Do("tap " + Dialog + " eSetRecoveryEmailDialog.CloseTapped");

			// another player's address: the client offers to take it over
			SetEmail("merlin@camelot.example");
			Assert.Equal("Another email registered", game.Seen(Camera + "EmailAlreadyExistsDialog/message"));
			game.Do("tap " + Camera + "EmailAlreadyExistsDialog eEmailAlreadyExistsDialog.ContinueButtonTapped", "wait 1");
			Assert.Equal("Email successfully registered", game.Seen(Common + "/text"));
			// After the takeover the other record no longer holds the address; the test pins the
			// exact value the server leaves there.
			Assert.Equal("5010", other.Stats["i188"]);
			CloseCommonDialog(game);

			SetEmail("arthur@camelot.example");
			Assert.Equal("Email successfully registered", game.Seen(Common + "/text"));
			// Sharing the server and data directory, this session must show the address from
			// stored state.
			using var restarted = new GameSession(server: game.Server, dataDir: game.DataDir);
			restarted.WaitForMainScreen();
			OpenSettings(restarted);
			Assert.Equal("arthur@camelot.example", restarted.Seen(Settings + "/emailLabel"));
		}

		[Fact]
		public void SecondDeviceGetsThePinByEmailAndRecoversTheAccount()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			// The 1234 set here is what the HUD must show as coins once this account is recovered.
			PlayerState lancelot = StartRequests.NewPlayer(game.Server, "first device");
			lancelot.Stats["i31"] = "Lancelot";
			lancelot.Stats["i188"] = "arthur@camelot.example";
			lancelot.SetStat("i22", 1234);
			OpenSettings(game);
			game.Do("tap " + Settings + "/recoverAccountLabel eSettings.RecoverAccountTapped", "wait 1");
			const string Dialog = Camera + "RecoverAccountDialog";
			void EmailPin(string email) => game.Do("tap " + Dialog + "/getUserPinLabel eRecoverAccountDialog.GetRecoveryPinButtonTapped",
				"type " + Dialog + "/getRecoveryPinDialogEmailInputField " + email,
				"tap " + Dialog + "/getRecoveryPinDialogEmailMyPinBtnLabel eRecoverAccountDialog.GetRecoveryPinDialogEmailMyPinButtonTapped", "wait 1");
			EmailPin("nobody@camelot.example");
			Assert.Equal("Invalid email", game.Seen(Common + "/text"));
			CloseCommonDialog(game);
			EmailPin("arthur@camelot.example");
			Assert.Equal("Recovery pin emailed", game.Seen(Common + "/text"));
			CloseCommonDialog(game);
			// The PIN is read from the server's log; with no match Groups[1].Value is empty, so
			// the length check below fails rather than recovering with a blank code.
			string pin = Regex.Match(game.ServerLog.ToString(), @"recovery PIN for arthur@camelot\.example \(Lancelot\): (\d{9})").Groups[1].Value;
			Assert.Equal(9, pin.Length);

			void Recover(string code) => game.Do("type " + Dialog + "/usernameInputField Lancelot", "type " + Dialog + "/recoveryPinInputField " + code,
				"tap " + Dialog + "/recoverAccountBtnLabel eRecoverAccountDialog.RecoverAccountTapped",
				"tap " + Dialog + "/confirmationDialogOkBtnLabel eRecoverAccountDialog.ConfirmationDialogOkButtonTapped", "wait 1");
			// The wrong code is always nine digits and always differs from the real PIN: if the
			// PIN happens to be 123456789 it uses 987654321.
			Recover(pin == "123456789" ? "987654321" : "123456789");
			Assert.Equal("Invalid player name", game.Seen(Common + "/text"));
			CloseCommonDialog(game);
			Recover(pin);
			Assert.Equal("Account recovered", game.Seen(Common + "/title"));
			CloseCommonDialog(game);
			game.WaitForMainScreen();
			// Recovery reloads the game, so the name is polled with a limit of 10 instead of read
			// once.
			Assert.True(game.WaitUntil(() => game.Seen("UIRoot/Camera/HUD/playerNameLbl") == "Lancelot", 10));
			Assert.Equal("1234", game.Seen("UIRoot/Camera/HUD/coins"));
		}

		[Fact]
		public void SkillPointsAreAllocatedKeptAndReallocatedForGems()
		{
			const string Menu = Camera + "PlayerStatsMenu/";
			void Tap(GameSession g, string button, string handler) => g.Do("tap " + Menu + button + " ePlayerStatsClick." + handler);
			using var first = new GameSession();
			first.WaitForMainScreen();
			PlayerState player = first.Server.Players.Values.Single();
			// Set on the server before any second session starts: the traces below show i21 as the
			// unspent points, 5 at start, 2 after spending three, 5 again after reallocating, 4
			// after spending one.
			player.SetStat("i21", 5);
			player.SetStat("i17", 15);

			// The block disposes this session before the next opens on the same server and data
			// directory, so the next must read the allocation as saved.
			using (var second = new GameSession(server: first.Server, dataDir: first.DataDir))
			{
				second.WaitForMainScreen();
				TapMore(second, "statBtn", "StatBtnClicked");
				Tap(second, "Button_AddAttack", "AddAttackClicked");
				Tap(second, "Button_AddAttack", "AddAttackClicked");
				Tap(second, "Button_AddEnergy", "AddEnergyClicked");
				Tap(second, "SkillsDialog/allocateSkillsBtn", "DoneButtonClicked");
				second.Do("wait 1");
				Assert.Equal("Skill points allocated.", second.Seen(Common + "/text"));
			}

			using var game = new GameSession(server: first.Server, dataDir: first.DataDir);
			game.WaitForMainScreen();
			Assert.Equal("fill 0.909", game.Seen("UIRoot/Camera/HUD/energyFillBar"));
			TapMore(game, "statBtn", "StatBtnClicked");
			Assert.Equal("2", game.Seen(Menu + "Label_Skills_Add_Attack"));
			Assert.Equal("11", game.Seen(Menu + "Label_Skills_TotalEnergy"));
			Assert.Equal("2", game.Seen(Menu + "Label_Skills_TotalSkillPoints"));

			// Reallocating returns all five points and takes gems, leaving 5; the one point spent
			// next is still on the server when the second reallocation is refused for want of
			// gems.
			Tap(game, "Button_ReallocateSkillPoints", "ReallocateSkillsButtonClicked");
			game.Do("tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 1");
			Assert.Equal("5", game.Seen(Menu + "Label_Skills_TotalSkillPoints"));
			Assert.Equal("0", game.Seen(Menu + "Label_Skills_Add_Attack"));
			Assert.Equal("5", game.Seen("UIRoot/Camera/HUD/diamonds"));
			Assert.Equal("", game.Seen("UIRoot/Camera/HUD/energyFillBar"));
			CloseCommonDialog(game);

			Tap(game, "Button_AddAttack", "AddAttackClicked");
			Tap(game, "SkillsDialog/allocateSkillsBtn", "DoneButtonClicked");
			game.Do("wait 1");
			CloseCommonDialog(game);
			Tap(game, "Button_ReallocateSkillPoints", "ReallocateSkillsButtonClicked");
			game.Do("tap " + Camera + "YesNoDialog eYesNoDialog.YesButtonTapped", "wait 1");
			Assert.Equal("Need more gems", game.Seen("UIRoot/Camera/Dialogs/NeedCurrency/title"));
			Assert.Equal(4, player.Stat("i21"));
		}

		[Fact]
		public void ChangedLockCodeIsTheOneTheChatToggleTakes()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			OpenSettings(game);
			// Each field is given as "name=value"; the text before '=' picks the input field and
			// the text after is typed, then OK is tapped with the handler named after the dialog.
			void Type(string dialog, params string[] fields)
			{
				foreach (string field in fields) game.Do("type " + Camera + dialog + "/" + field.Split('=')[0] + " " + field.Split('=')[1]);
				game.Do("tap " + Camera + dialog + "/okBtnLabel e" + dialog + ".OkTapped", "wait 1");
			}
			// With no code yet, the first tap opens the dialog that sets one; the second tap opens
			// the change dialog instead, because a code now exists.
			game.Do("tap " + Settings + " eSettings.ParentalLockTapped", "wait 1");
			Type("SetParentalLockDialog", "lockCodeInputField=1234", "confirmLockCodeInputField=1234");
			CloseCommonDialog(game);
			game.Do("tap " + Settings + " eSettings.ParentalLockTapped", "wait 1");
			Type("ChangeParentalLockCodeDialog", "oldLockCodeInputField=1234", "newLockCodeInputField=5678", "confirmLockCodeInputField=5678");
			Assert.Equal("Lock code changed", game.Seen(Common + "/text"));
			CloseCommonDialog(game);
			game.Do("tap " + Camera + "ChangeParentalLockCodeDialog eChangeParentalLockCodeDialog.CloseTapped");

			// The chat flag is read before the toggle so the test can show the new code, and not
			// the old one, is what lets it flip.
			bool chatOn = Singleton<cData>.Instance.GameData.IsWorldChatEnable;
			game.Do("tap " + Settings + "/chatToggleBtn eSettings.ChatToggleTapped", "wait 1");
			Type("EnterParentalLockCodeDialog", "lockCodeInputField=1234");
			Assert.Equal("Wrong lock code", game.Seen(Common + "/text"));
			CloseCommonDialog(game);
			Type("EnterParentalLockCodeDialog", "lockCodeInputField=5678");
			Assert.Null(game.Seen(Camera + "EnterParentalLockCodeDialog"));
			Assert.NotEqual(chatOn, Singleton<cData>.Instance.GameData.IsWorldChatEnable);
		}

		[Fact]
		public void LevelDetailsShowTheExperienceToTheNextLevel()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Server.Players.Values.Single().SetStat("i34", 30);
			// The wait gives the session time to take up the changed stat before the level details
			// read it.
			game.Do("wait 45", "tap UIRoot/Camera/HUD/level eHUDClick.LevelClicked", "wait 1");
			Assert.Equal("30/100 experience to next level", game.Seen("UIRoot/Camera/HUD/hudInfoDialog/shorDesc"));
		}

		[Fact]
		public void ShowingTheEnergyDetailsAgainAndAgainLeavesTheEnergyCountdownAtItsPace()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Server.Players.Values.Single().SetStat("i99", 5);
			game.Do("wait 45");
			int before = Singleton<cData>.Instance.GameData.NextEnergySec;
			// More than 10 seconds left means the ten taps cannot run the countdown out and
			// restart it.
			Assert.True(before > 10);
			var clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; i < 10; i++)
				game.Do("tap UIRoot/Camera/HUD/energy eHUDClick.EnergyClicked");
			// the countdown falls one a second of the device's clock, however often it is shown
			Assert.True(before - Singleton<cData>.Instance.GameData.NextEnergySec <= clock.Elapsed.TotalSeconds + 1);
			Assert.StartsWith("More energy in", game.Seen("UIRoot/Camera/HUD/hudInfoDialog/shorDesc"));
		}

		[Fact]
		public void ATapElsewhereClosesTheDetailsAndTheNextStatOpensItsOwn()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			const string Hud = "UIRoot/Camera/HUD/";
			// The tap on coins names no handler, so it only acts as a tap elsewhere, which must
			// close the open details.
			game.Do("tap " + Hud + "level eHUDClick.LevelClicked", "wait 1", "tap " + Hud + "coins", "wait 1");
			Assert.Null(game.Seen(Hud + "hudInfoDialog"));
			// the closed box's listener hears the tap before the stat opens a new box, as in NGUI
			game.Do("tap " + Hud + "level eHUDClick.LevelClicked", "wait 1");
			Assert.Equal("Level 1", game.Seen(Hud + "hudInfoDialog/title"));
			// Tapping another stat while a box is open must replace its contents rather than leave
			// the old title.
			game.Do("tap " + Hud + "reputation eHUDClick.ReputationClicked", "wait 1");
			Assert.Equal("Reputation", game.Seen(Hud + "hudInfoDialog/title"));
		}
	}
}
