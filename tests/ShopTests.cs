/*
 * Checks the shop from the result screen: each of the three buy buttons plays btnClip and asks
 * currentActivity for BuyItemToUnity1, 2 or 3, which answers unpaid, and closing returns to
 * ResultUI. The loop shows that a second opening behaves like the first.
 */
using Xunit;

public class ShopTests : GameTest {
	[Fact]
	public void shopOpensBuysUnpaidAndClosesEachTime() {
		gameOver();
		for (int opening = 0; opening < 2; opening++) {
			Assert.Equal("PlayScene,ShopUI", run("open ShopUI")["screens"]);
			printed();
			run("press ShopUI buyItem1");
			run("press ShopUI buyItem2");
			run("press ShopUI buyItem3");
			string asked = printed();
			Assert.Contains("sound btnClip", asked);
			Assert.Contains("currentActivity asked for BuyItemToUnity1: unpaid", asked);
			Assert.Contains("currentActivity asked for BuyItemToUnity2: unpaid", asked);
			Assert.Contains("currentActivity asked for BuyItemToUnity3: unpaid", asked);
			Assert.Equal("PlayScene,ResultUI", run("press ShopUI closeShopUI")["screens"]);
		}
	}

	[Fact]
	public void purchaseWithNoItemIsOnlyLogged() {
		printed();
		// With no item, buy only logs and asks the activity for nothing.
		AndroidComBase.GetInstance().buy(null);
		Assert.DoesNotContain("asked for", printed());
	}
}
