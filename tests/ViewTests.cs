/*
 * Opens the market's VIP tab from the HUD menu on a fresh session, then checks the tier badges,
 * the progress label and the next tier's reward count.
 */
using Xunit;

namespace Tests
{
	/// <summary>The VIP view of the market.</summary>
	public class ViewTests
	{
		[Fact]
		public void TheVipTabShowsTheTierAndTheNextTiersRewards()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			game.Do("tap UIRoot/Camera/HUD/menu eHUDClick.MenuBtnClicked", "tap UIRoot/Camera/HUD/camera/Market/marketMenu eMarketClick.VipClicked", "wait 1");
			const string Vip = "UIRoot/Camera/HUD/camera/VipMarket/";
			Assert.Equal("V0", game.Seen(Vip + "currentTierBadgeNumber"));
			Assert.Equal("V1", game.Seen(Vip + "nextTierBadgeNumber"));
			// A fresh player has no progress, so the label reads zero over the next tier's amount.
			Assert.Equal("$0/$10", game.Seen(Vip + "progressBarLabel"));
			Assert.Equal("+1", game.Seen(Vip + "NextRewardOneTimeGift1Ref/rewardCount"));
		}
	}
}
