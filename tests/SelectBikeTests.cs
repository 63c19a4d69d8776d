/*
 * Drives the bike selection page directly. Open creates a page for a game mode, pushes it on the
 * menu stack and runs one frame. The tests then give bucks or stars, click bikes, prices, paint
 * jobs and skins, and read back the loot amounts and unlocks. Give and Amount go through the loot
 * manager with items built from their string IDs, and Owns looks a bike up by its ID. SelectBike
 * clicks a bike button by its index in the slider, so indices follow the order the first test
 * prints: 0 the owned bike, 1 a locked bike, 2 one that needs a licence.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SelectBikeTests : GameTest
{
	private static MetroMenuSelectBike Open(GameMode mode = GameMode.single)
	{
		MetroMenuSelectBike page = MetroMenuPage.Create<MetroMenuSelectBike>();
		page.Setup(mode);
		AutoSingleton<MetroMenuStack>.Instance.Push(page);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		return page;
	}

	private static void Give(string lootItemID, int amount)
	{
		AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create(lootItemID), amount));
	}

	private static int Amount(string lootItemID)
	{
		return AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create(lootItemID)).Amount;
	}

	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private static void SelectBike(MetroMenuSelectBike page, int index)
	{
		// Buttons are taken in hierarchy order, which is the slider order.
		page.GetComponentsInChildren<MetroButtonBike>()[index].Click();
	}

	private static bool Owns(string bikeID)
	{
		BikesManager bikes = AutoSingleton<BikesManager>.Instance;
		// Searches all bikes, locked or not, for the ID, then asks whether that bike is unlocked.
		return bikes.IsBikeUnlocked(bikes.GetAllBikes().Find(b => b.BikeConfig.BikeID == bikeID));
	}

	[Fact]
	public void TheSliderShowsOwnedAndLockedBikes()
	{
		Boot();
		Open();
		// The screen must list, in order, the owned bike's icon, the Dirt 450cc button with a lock
		// icon and the Rocket button with a licence-required icon. `\s+` lets any whitespace
		// separate the printed lines.
		Assert.Matches(@"<TinyBlue/Icon>\s+\[MetroButtonBike\]\s+MetroIconBike <Dirt450ccOrange/Icon>\s+MetroIcon <MenuSprite/iconLock>\s+"
			+ @"\[MetroButtonBike\]\s+MetroIconBike <RocketRed/Icon>\s+MetroIcon <MenuSprite/iconLicenseRequired>", MenuScreen.Print());
	}

	[Fact]
	public void ALockedBikeWithinTheLicenceIsBoughtWithEnoughBucks()
	{
		Boot();
		Give("buck", 600);
		MetroMenuSelectBike page = Open();
		SelectBike(page, 1);
		Assert.Contains("\"Dirt 450cc\"", MenuScreen.Print());
		Click("500");
		// 600 bucks less the 500 price leaves 100.
		Assert.Equal(100, Amount("buck"));
		Assert.True(Owns("Dirt450cc"));
		string screen = MenuScreen.Print();
		Assert.Contains("\"Play\"", screen);
		Assert.DoesNotContain("iconLocked", screen);
		Assert.Contains("Flurry: bikePurchase", Log);
	}

	[Fact]
	public void ABikeThePlayerCannotAffordOpensTheStoreAndCostsNothing()
	{
		Boot();
		Give("buck", 100);
		MetroMenuSelectBike page = Open();
		SelectBike(page, 1);
		// With 100 of the 500 bucks needed, the click opens the store, and the balance and
		// ownership stay as they were.
		Click("500");
		Assert.IsType<MetroMenuIAP>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Equal(100, Amount("buck"));
		Assert.False(Owns("Dirt450cc"));
	}

	[Fact]
	public void ABikeAboveTheLicenceIsRefusedUntilTheLicenceIsBought()
	{
		Boot();
		Give("buck", 2100);
		MetroMenuSelectBike page = Open();
		SelectBike(page, 2);
		// The bike's price is not shown while its licence is missing.
		Assert.DoesNotContain("\"2000\"", MenuScreen.Print());
		Click("License\nrequired");
		Assert.IsType<MetroPopupLicenseLocked>(AutoSingleton<MetroMenuStack>.Instance.Peek());

		// License2 costs 100 bucks; the licence bar fills, then the new licence is shown.
		Click("100");
		PlayerLoop.Run(1f);
		Assert.IsType<MetroPopupLicenseUp>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Click("Continue");
		Assert.Same(page, AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.DoesNotContain("iconLicenseRequired", MenuScreen.Print());
		Click("2000");
		// 2100 bucks less 100 for the licence and 2000 for the bike leaves exactly 0.
		Assert.Equal(0, Amount("buck"));
		Assert.True(Owns("Rocket"));
	}

	[Fact]
	public void APaintJobIsPreviewedAndBoughtWithStars()
	{
		Boot();
		Give("star", 300);
		MetroMenuSelectBike page = Open();
		// Index 1 in the paint-jobs panel is the TinyYellow job checked below. Its 300-star price
		// uses up the 300 stars given.
		page.GetComponentInChildren<MetroPanelBikePaintJobs>().GetComponentsInChildren<MetroButton>()[1].Click();
		Click("300");
		Assert.Equal(0, Amount("star"));
		Assert.True(AutoSingleton<BikesManager>.Instance.IsPaintJobUnlocked("TinyYellow"));
		Assert.Contains("\"Play\"", MenuScreen.Print());
	}

	[Fact]
	public void ARiderSkinIsPreviewedAndBoughtWithStars()
	{
		Boot();
		Give("star", 250);
		Open();
		PlayerLoop.Run(0.2f);
		Click("Biker");
		Click("Red helmet");
		// The title shows the helmet tried on, beside its entry.
		Assert.Equal(2, Regex.Matches(MenuScreen.Print(), "\"Red helmet\"").Count);
		Click("250");
		Assert.Equal(0, Amount("star"));
		// The bought helmet becomes the current helmet skin.
		Assert.Equal("helmetRed", AutoSingleton<SkinsManager>.Instance.GetCurrentSkins()[SkinSection.helmet].SkinID);
		// Once the helmet is owned, its price label is gone.
		Assert.DoesNotContain("\"250\"", MenuScreen.Print());
	}

	[Fact]
	public void TheBlackMarketOfferShowsOnlyOnce()
	{
		Boot();
		// 100 XP is registered before opening, and 1.1 s later the page must show the black market
		// offer.
		AutoSingleton<LevelsManager>.Instance.RegisterXP(100);
		Open();
		PlayerLoop.Run(1.1f);
		Assert.Contains("\"Black market\"", MenuScreen.Print());
		// Generated here to read the price the opened offer should show.
		BlackMarketOffer offer = AutoSingleton<BlackMarketManager>.Instance.GenerateBlackMarketOffer();
		Click("See offer");
		Assert.Contains("\"" + offer.Price.Amount + "\"", MenuScreen.Print());

		// After a second Boot the page opens again. After the same 1.1 s it is still on top, so
		// the offer did not appear a second time.
		Boot();
		Open();
		PlayerLoop.Run(1.1f);
		Assert.IsType<MetroMenuSelectBike>(AutoSingleton<MetroMenuStack>.Instance.Peek());
	}

	[Fact]
	public void PlayAsksTheLoadingCodeForTheRun()
	{
		Boot();
		Open();
		Click("Play");
		// Play loads the "Game" level directly, with the run's HUD on top.
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.IsType<SingleplayerGameHud>(AutoSingleton<MetroMenuStack>.Instance.Peek());
	}

	[Fact]
	public void AMultiplayerPlayShowsTheLoadingOverlay()
	{
		Boot();
		Open(GameMode.multiplayerRandom);
		Click("Play");
		PlayerLoop.Run(1f);
		// A multiplayer game mode shows the loading overlay instead.
		Assert.IsType<MetroMenuLoadingOverlay>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Contains("\"Loading...\"", MenuScreen.Print());
	}
}
