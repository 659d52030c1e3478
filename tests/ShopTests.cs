/*
 * Runs the garage shop against the publisher server ShopScene starts. A purchase the store doesn't
 * pay credits nothing, and a paid gem2 credits its gems once and sends its figure order. An order
 * with no address is refused, and a server that has gone away ends the wait without a purchase.
 * Each test loads its own scene, and using disposes the server at the end.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void J17_ShopOpensWithItsStockAndTheUnpaidStoreCreditsNothing()
	{
		var s = ShopScene.Load();
		using (s.server) {
			int gems = AppGlobal.self.MyGem, coins = AppGlobal.self.MyCoin;
			s.OpenCash();
			Assert.True(s.shop.activeSelf && s.cash.activeSelf);

			// StorePays isn't set up, so the store's answer is not a paid purchase; gems stay as
			// they were and no order sheet opens.
			World.Click(s.Buy("gem2"));
			Assert.True(s.waiting.activeSelf);
			World.Until(() => !s.waiting.activeSelf);
			World.Frames(5);
			Assert.Equal(gems, AppGlobal.self.MyGem);
			Assert.False(s.sheet.activeSelf);

			World.Click(s.coinTab);
			Assert.True(s.coin.activeSelf && !s.cash.activeSelf);
			World.Click(s.Buy("coin3"));
			World.Until(() => !s.waiting.activeSelf);
			World.Frames(5);
			Assert.Equal(coins, AppGlobal.self.MyCoin);
			World.Click(s.close);
			Assert.False(s.shop.activeSelf);
		}
	}

	[Fact]
	public void J17_APaidFigurePackIsCreditedOnceAndItsOrderReachesTheServer()
	{
		var s = ShopScene.Load();
		using (s.server) {
			int gems = AppGlobal.self.MyGem;
			s.OpenCash();
			s.StorePays("GPA.0001");
			World.Click(s.Buy("gem2"));
			World.Until(() => s.sheet.activeSelf);
			Assert.Equal(gems + 110, AppGlobal.self.MyGem);

			// The store hands the same consumed purchase on again: the receipt is spent.
			var replay = new GooglePurchaseTemplate { SKU = "gem2", orderId = "GPA.0001", developerPayload = GBilling.self.payload, state = GooglePurchaseState.PURCHASED };
			AndroidInAppPurchaseManager.ActionProductConsumed(new BillingResult(true, "Consumed gem2", replay));
			World.Frames(10);
			Assert.Equal(gems + 110, AppGlobal.self.MyGem);

			s.name.text = "Kim Minsu"; s.phone.text = "010-1234-5678"; s.address.text = "12 Sejong-ro, Seoul";
			World.Click(s.orderOk);
			World.Until(() => s.notify.activeSelf);
			var order = Assert.Single(s.server.orders);
			Assert.Equal(("gem2", "GPA.0001", "Kim Minsu", "12 Sejong-ro, Seoul"), (order.sku, order.orderId, order.name, order.address));
		}
	}

	[Fact]
	public void AnOrderWithoutAnAddressIsRefused()
	{
		var s = ShopScene.Load();
		using (s.server) {
			s.OpenCash();
			s.StorePays("GPA.0002");
			World.Click(s.Buy("gem3"));
			World.Until(() => s.sheet.activeSelf);
			s.name.text = "Kim Minsu"; s.phone.text = "010-1234-5678";
			World.Click(s.orderOk);
			// A fixed wait is used because no answer is expected to show.
			World.Frames(40);
			Assert.Empty(s.server.orders);
			Assert.False(s.notify.activeSelf);
		}
	}

	[Fact]
	public void WithTheServerDownAfterConnectingOrOnConnectingTheShopStopsWaitingAndNothingIsBought()
	{
		var s = ShopScene.Load();
		int gems = AppGlobal.self.MyGem;
		s.OpenCash();
		// The server is disposed after the shop opened. The first buy fails on a connection that
		// was up, and the second, after Disconnect, fails while connecting.
		s.server.Dispose();
		World.Click(s.Buy("gem0"));
		Assert.True(s.waiting.activeSelf);
		World.Until(() => !s.waiting.activeSelf);

		TorleTor.Disconnect();
		World.Click(s.Buy("gem0"));
		World.Until(() => !s.waiting.activeSelf);
		World.Frames(5);
		Assert.Equal(gems, AppGlobal.self.MyGem);
	}
}
