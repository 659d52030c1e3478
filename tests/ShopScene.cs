// The garage's shop as scene_chago holds it, booted from the title with the publisher's server stand-in
// started and the setting TORLETOR_SERVER pointed at it.
using System;
using UnityEngine;

/// <summary>
/// Holds the shop objects that Load lays out in scene_chago, along with the publisher server the
/// tests check orders on.
/// </summary>
public class ShopScene
{
	public PublisherServer server;
	public GameObject cashButton, coinButton, shop, waiting, cash, coin, coinTab, close, notify, sheet, orderOk;
	public UILabel name, phone, address;

	/// <summary>
	/// GameObject.Find sees only active objects, so a gem button is found only while the cash
	/// content is open and a coin button only while the coin content is.
	/// </summary>
	public GameObject Buy(string sku) { return GameObject.Find(sku); }

	// A new app: the world, TorleTor's connection and the store's listeners start empty.
	public static PublisherServer Server()
	{
		// The store's listeners are static and are cleared here; otherwise handlers added in an
		// earlier test would still be called.
		World.Fresh();
		TorleTor.Disconnect();
		AndroidInAppPurchaseManager.ActionProductPurchased = null;
		AndroidInAppPurchaseManager.ActionProductConsumed = null;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = null;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
		var server = PublisherServer.Start();
		// The server's url travels through the TORLETOR_SERVER variable, which TorleTorTests also
		// reads back.
		Environment.SetEnvironmentVariable("TORLETOR_SERVER", server.url);
		return server;
	}

	public static ShopScene Load()
	{
		// The server is started before World.Boot, so TORLETOR_SERVER is already set when the
		// title boots.
		var s = new ShopScene { server = Server() };
		World.Boot();
		Application.LoadLevel("scene_chago");

		TitleScene.Add<GBilling>(TitleScene.Make("GBilling"));
		TitleScene.Add<FlurryManager>(TitleScene.Make("FlurryManager"));
		TitleScene.Add<GoogleAnalytics>(TitleScene.Make("GoogleAnalytics"));
		var ui = TitleScene.Make("UI Root");
		TitleScene.Add<ChagoInputManager>(TitleScene.Make("InputManager", ui), m => m.objectExitPanel = TitleScene.Hidden("ExitPanel", ui));
		var popup = TitleScene.Hidden("EventPopup", ui);
		s.shop = TitleScene.Hidden("ShopWindow", ui);
		s.waiting = TitleScene.Make("WaitingShop", s.shop);
		s.cash = TitleScene.Hidden("CashContent", s.shop);
		s.coin = TitleScene.Hidden("CoinContent", s.shop);
		s.notify = TitleScene.Hidden("Notify", s.shop);
		s.sheet = TitleScene.Hidden("FigureOrderSheet", s.shop);
		TitleScene.Add<TweenScale>(s.sheet);
		for (int i = 0; i < 6; ++i) {
			// index is copied on each pass so each lambda captures its own value from 0 to 5, not
			// the shared loop variable.
			int index = i;
			var gem = TitleScene.Make("gem" + i, s.cash);
			TitleScene.Add<UIButton>(gem);
			TitleScene.Add<ChagoShopBuyButtonLogic>(gem, b => { b.index = index; b.isGem = true; });
			var coin = TitleScene.Make("coin" + i, s.coin);
			TitleScene.Add<UIButton>(coin);
			TitleScene.Add<ChagoShopBuyButtonLogic>(coin, b => { b.index = index; b.isCoin = true; });
		}
		s.name = TitleScene.Add<UILabel>(TitleScene.Make("Name", s.sheet));
		s.phone = TitleScene.Add<UILabel>(TitleScene.Make("Phone", s.sheet));
		s.address = TitleScene.Add<UILabel>(TitleScene.Make("Address", s.sheet));
		s.orderOk = TitleScene.Make("OkButton", s.sheet);
		TitleScene.Add<UIButton>(s.orderOk);
		// The OK button reads the order sheet's name, phone and address labels.
		TitleScene.Add<ShopOrderSheetOkButtonLogic>(s.orderOk, b => {
			b.objectName = s.name.gameObject; b.objectPhone = s.phone.gameObject; b.objectAddress = s.address.gameObject;
			b.objectOffScreen = TitleScene.Hidden("OffScreen", s.sheet);
		});
		TitleScene.Add<ShopWindowLogic>(s.shop, w => { w.objectFigureOrderSheet = s.sheet; w.objectNotify = s.notify; w.objectCashContent = s.cash; w.objectCoinContent = s.coin; });
		s.coinTab = TitleScene.Make("CoinTab", s.shop);
		TitleScene.Add<ChagoShopCoinContentButtonLogic>(s.coinTab, b => { b.objectCoinContent = s.coin; b.objectCashContent = s.cash; });
		s.close = TitleScene.Make("CloseButton", s.shop);
		TitleScene.Add<ChagoShopCloseButtonLogic>(s.close, b => { b.objectShopPanel = s.shop; b.objectCoinContent = s.coin; b.objectCashContent = s.cash; });
		s.cashButton = TitleScene.Make("CashButton", ui);
		TitleScene.Add<ChagoCashButtonLogic>(s.cashButton, b => { b.objectShopPanel = s.shop; b.objectCashContent = s.cash; b.objectEventPopup = popup; });
		s.coinButton = TitleScene.Make("CoinButton", ui);
		TitleScene.Add<ChagoCoinButtonLogic>(s.coinButton, b => { b.objectShopPanel = s.shop; b.objectCoinContent = s.coin; b.objectEventPopup = popup; });
		// Three frames let the added components start before a test clicks.
		World.Frames(3);
		return s;
	}

	// Opens the gem shop and waits for its stock.
	public void OpenCash()
	{
		World.Click(cashButton);
		World.Until(() => !waiting.activeSelf);
	}

	// The store's answer to the game's next purchase, once it has come.
	public static Func<BillingResult> StoreAnswer()
	{
		// answer lives in the closure, so the returned function gives null until a purchase result
		// arrives and the latest one after. The handler is added with +=, alongside the game's
		// own.
		BillingResult answer = null;
		AndroidInAppPurchaseManager.ActionProductPurchased += result => answer = result;
		return () => answer;
	}

	// The test plays Google Play: the purchase the game starts is paid and owned until consumed.
	public void StorePays(string orderId)
	{
		// The handler set at the moment of this call is kept in game and called last, so the tests
		// call this after OpenCash. Each result is marked PURCHASED with the given orderId, added
		// to the inventory, and passed on as a successful billing result.
		var game = AndroidInAppPurchaseManager.ActionProductPurchased;
		AndroidInAppPurchaseManager.ActionProductPurchased = result => {
			result.purchase.state = GooglePurchaseState.PURCHASED;
			result.purchase.orderId = orderId;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Add(result.purchase);
			game(new BillingResult(true, "Paid", result.purchase));
		};
	}
}
