/*
 * Checks the in-game stores: the inventory widget's plus button, the bucks store, the shop that
 * trades bucks for stars, purchases confirmed through the test app store, and the like reward.
 * Buck and Star build a new loot item from its ID on each read, and Amount reads how much of one
 * the player holds. ShowInventory puts an inventory widget on a page pushed without animation, so
 * it is on top at once, and Tap clicks the first button under it. Tests check the page on top of
 * the menu stack, loot amounts and lines written to the test log.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	private static LootItem Buck
	{
		get { return LootItemFactory.Create("buck"); }
	}

	private static LootItem Star
	{
		get { return LootItemFactory.Create("star"); }
	}

	private static int Amount(LootItem item)
	{
		return AutoSingleton<LootManager>.Instance.Get(item).Amount;
	}

	private static MetroWidgetInventory ShowInventory(LootItem item)
	{
		MetroWidgetInventory widget = MetroWidgetInventory.Create(item);
		MetroMenuPage page = MetroMenuPage.Create<MetroMenuPage>();
		page.Add(widget);
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.none);
		return widget;
	}

	private static void Tap(MetroWidgetInventory widget)
	{
		widget.GetComponentInChildren<MetroButton>().Click();
	}

	[Fact]
	public void InventoryPlusOpensTheStoreWhereAnUnpaidBuyChangesNothing()
	{
		Boot();
		MetroWidgetInventory widget = ShowInventory(Buck);
		MetroMenuPage inventoryPage = AutoSingleton<MetroMenuStack>.Instance.Peek();

		Tap(widget);
		string screen = MenuScreen.Print();
		Assert.IsType<MetroMenuIAP>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Contains("\"Purchase more Bucks\"", screen);
		Assert.Contains("\"$0.99\"", screen);
		Assert.Contains("\"$4.99\"", screen);
		Assert.Contains("\"20% BONUS!\"", screen);
		Assert.Contains("\"600\"", screen);

		// Without approval the store logs the product as not paid, gives no bucks and stays open.
		Assert.True(MenuScreen.Click("$4.99"));
		Assert.Contains("App store: bucks.large was not paid.", Log);
		Assert.Equal(0, Amount(Buck));
		Assert.IsType<MetroMenuIAP>(AutoSingleton<MetroMenuStack>.Instance.Peek());

		// Back returns to the very page that held the inventory widget.
		Assert.True(MenuScreen.Click("Back"));
		Assert.Same(inventoryPage, AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Contains("PlayHaven: no content for iap_declined.", Log);

		Tap(widget);
		// Escape closes the store the same way as Back.
		Input.Press(KeyCode.Escape);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.Same(inventoryPage, AutoSingleton<MetroMenuStack>.Instance.Peek());
	}

	[Fact]
	public void AnExchangeSpendsItsPriceAndOneThatFallsShortOpensTheBucksStore()
	{
		Boot();
		AutoSingleton<LootManager>.Instance.Add(new Inventory(Buck, 15));
		MetroWidgetInventory stars = ShowInventory(Star);
		// Opened as a run's powerup opens it, it pauses the run until the purchase is over.
		MetroMenuPage shop = MetroMenuPage.Create<MetroMenuShop>().Setup(new Price(Star, 0), null, null, true);
		AutoSingleton<MetroMenuStack>.Instance.Push(shop, MetroAnimation.none);
		Assert.True(AutoSingleton<PauseManager>.Instance.IsPaused());

		List<MetroButton> offers = new List<MetroButton>(shop.GetComponentsInChildren<MetroButton>());
		// The first offer takes 10 bucks for 500 stars: 15 - 10 leaves 5.
		offers[0].Click();
		Assert.Equal(5, Amount(Buck));
		Assert.Equal(500, Amount(Star));
		// A popup shows the stars gained. Continue returns to the widget, now showing 500, and
		// ends the pause.
		Assert.Contains("MetroLabel \"x500\"", MenuScreen.Print());
		Assert.True(MenuScreen.Click("Continue"));
		Assert.Contains("MetroLabel \"500\"", MenuScreen.Print());
		Assert.False(AutoSingleton<PauseManager>.Instance.IsPaused());

		// 50 bucks for 3000 stars: with 5 bucks, the bucks store opens and nothing is spent.
		shop = MetroMenuPage.Create<MetroMenuShop>().Setup(new Price(Star, 0), null, null);
		AutoSingleton<MetroMenuStack>.Instance.Push(shop, MetroAnimation.none);
		new List<MetroButton>(shop.GetComponentsInChildren<MetroButton>())[1].Click();
		Assert.IsType<MetroMenuIAP>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Equal(5, Amount(Buck));
		// Balances are unchanged from the first exchange.
		Assert.Equal(500, Amount(Star));
	}

	[Fact]
	public void OnlyAPurchaseTheStoreConfirmsGivesItsRewards()
	{
		Boot();
		List<IAP> heard = new List<IAP>();
		SystemEvents.PurchaseSuccessful += heard.Add;
		// The first buck purchase. Its reward of 100 bucks is checked after approval.
		IAP small = AutoSingleton<IAPManager>.Instance.GetPurchases("buck")[0];

		// Without approval the app store does not pay, so there are no bucks and no success event.
		AutoSingleton<IAPManager>.Instance.Buy(small);
		Assert.Equal(0, Amount(Buck));
		Assert.Empty(heard);

		// The approval covers the next purchase, made here through the store page's first price
		// button.
		AppStore.ApproveNextPurchase();
		MetroMenuPage iap = MetroMenuPage.Create<MetroMenuIAP>().Setup(new Price(Buck, 0), null, null);
		AutoSingleton<MetroMenuStack>.Instance.Push(iap, MetroAnimation.none);
		Assert.True(MenuScreen.Click("$0.99"));
		// The handler comes off the static event before the asserts, so it is removed even when
		// one of them fails.
		SystemEvents.PurchaseSuccessful -= heard.Add;
		Assert.Equal(100, Amount(Buck));
		// Exactly one success event, for the small purchase's product.
		Assert.Equal(new[] { small.ProductID }, heard.ConvertAll(i => i.ProductID));
		Assert.Contains("\"Thank you!\"", MenuScreen.Print());

		// The approval was for one purchase only.
		AutoSingleton<IAPManager>.Instance.Buy(small);
		Assert.Equal(100, Amount(Buck));
	}

	[Fact]
	public void TheLikeRewardIsGivenOnlyOnce()
	{
		Boot();
		MetroMenuPage iap = MetroMenuPage.Create<MetroMenuIAP>().Setup(new Price(Buck, 0), null, null);
		AutoSingleton<MetroMenuStack>.Instance.Push(iap, MetroAnimation.none);
		// The like entry gives 50 bucks and opens a link. On the same page it can then no longer
		// be clicked.
		Assert.True(MenuScreen.Click("txt_otherFacebookLike"));
		Assert.Equal(50, Amount(Buck));
		Assert.Contains("Open URL: ", Log);
		Assert.False(MenuScreen.Click("txt_otherFacebookLike"));

		// After a new Boot the entry is gone and the 50 bucks remain, so both the reward and the
		// claim last across Boot.
		Boot();
		iap = MetroMenuPage.Create<MetroMenuIAP>().Setup(new Price(Buck, 0), null, null);
		AutoSingleton<MetroMenuStack>.Instance.Push(iap, MetroAnimation.none);
		Assert.DoesNotContain("Like us", MenuScreen.Print());
		Assert.Equal(50, Amount(Buck));
	}
}
