/*
 * Drives the game's menus with taps and frame runs to check kart customisation, spending coins on
 * upgrades and parts, store purchases, and typing the kart name. Each test calls Start (its second
 * argument sets the starting coins) and then steps frames with Player.Run so screens and purchase
 * results settle before asserting. Restart and Saver.Load read back the saved data, which shows
 * that choices were written and not only held in memory. The BFStore.SharedInstance flags
 * PaysPurchases and NetworkAvailable decide whether a store purchase is paid and whether the store
 * is online.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void MyKartChoicesAreSavedAndComeBackOnTheNextStart()
	{
		Start(3);
		Tap("My Kart");
		Player.Run(1);
		Assert.Contains("Standard Kart", Player.Texts());
		// Each forward arrow moves to the next part, so Standard Tires becomes Rounded Tires and
		// No Accessory becomes Glide Wing, as the asserts below show.
		Tap("partArrow > Standard Tires");
		Tap("partArrow > No Accessory");
		Tap("hull_0_0");
		Assert.Contains("Rounded Tires", Player.Texts());
		Assert.Contains("Glide Wing", Player.Texts());
		Tap("partArrow > Standard Kart");
		Assert.Contains("Slipper", Player.Texts());
		Tap("partArrow < Slipper");
		Tap("Back");
		Player.Run(2);
		Assert.Equal("menu", Application.loadedLevelName);

		Restart();
		Assert.Equal(SCR_partData.TIRE_ROUNDED, SCR_customVehicle.vTire[0]);
		Assert.Equal(SCR_partData.ACCESSORY_GLIDEWING, SCR_customVehicle.vAccessory[0]);
		Assert.Equal(1, SCR_customVehicle.vColour[0]);
	}

	[Fact]
	public void AnUpgradeShowsItsPriceIsRefusedWithoutCoinsAndBoughtWithThem()
	{
		Start(3, 100);
		Tap("My Kart");
		Player.Run(1);
		Tap("plus");
		Assert.Contains("250", Player.Texts());
		Assert.Contains("tick (locked)", Options);

		Tap("Back");
		Player.Run(1);
		// Coins are set only after the refused attempt, so the 250 upgrade leaves 300 - 250 = 50.
		Data.Coins = 300;
		Tap("plus");
		Tap("tick");
		Player.Run(2);

		Assert.Equal(50, Data.Coins);
		Assert.Equal(1, Data.PartsLevels[SCR_partData.CATEGORY_KART][0]);
		Saver.Load();
		Assert.Equal(1, Data.PartsLevels[SCR_partData.CATEGORY_KART][0]);
	}

	[Fact]
	public void APartThatIsNotOwnedIsBoughtForCoins()
	{
		Start(3, 1500);
		Tap("My Kart");
		Player.Run(1);
		Tap("partArrow > Standard Kart");
		Tap("Buy");
		// The 1000 coin price is taken from the 1500 start, leaving 500.
		Assert.Contains("1000 Coins", Player.Texts());
		Tap("tick");
		Player.Run(2);

		Assert.Equal(500, Data.Coins);
		Saver.Load();
		Assert.Equal(1, Data.PartsOwned[SCR_partData.CATEGORY_KART][2]);
		Assert.Contains("partArrow > Slipper", Options);
	}

	[Fact]
	public void AStorePurchaseAnswersUnpaidUnlessTheStoreIsSetToPay()
	{
		Start(3);
		Tap("coin");
		Assert.Contains("More Coins", Player.Texts());
		Assert.Contains("1,000 Coins $0.99", Options);
		Tap("1,000 Coins");
		Tap("tick");
		Assert.Contains("The purchase failed.", Player.Texts());
		// Cancel leaves the menu as it was; else the shop goes back to its list.
		Tap("Cancel");
		Player.Run(2);
		Assert.Contains("Single Player", Options);
		Assert.DoesNotContain("Kart Bodies", Player.Texts());
		// The store-opened event is logged once for the first opening.
		Assert.Single(AnalyticsLog.Split('\n'), l => l == "Store:OpenedInCategory:Coins");
		Tap("coin");
		Tap("1,000 Coins");
		Tap("tick");
		Player.Run(2);
		// The purchase is not paid here, and 850 coins remain.
		Assert.Equal(850, Data.Coins);

		// From here purchases are paid, so the 1,000 coin pack takes 850 to 1850 and Coin Doubler
		// sets the multiplier to 2.
		BFStore.SharedInstance.PaysPurchases = true;
		Tap("1,000 Coins");
		Tap("tick");
		Player.Run(2);
		Tap("Coin Doubler");
		Tap("tick");
		Player.Run(2);

		Assert.Equal(1850, Data.Coins);
		Assert.True(MKSingleton<MKPlayer>.Instance.HasCoinsDoubler);
		Saver.Load();
		Assert.Equal(1850, Data.Coins);
		Assert.Equal(2, Data.CoinsMultiplier);
		Tap("Back");
		Assert.Contains("Single Player", Options);
	}

	[Fact]
	public void TheNitroButtonBuysRocketsAndBackReturnsToItsScreen()
	{
		Start(3);
		BFStore.SharedInstance.PaysPurchases = true;
		Tap("Single Player");
		Tap("rocketButton: 4");
		Assert.Contains("Rocket Boosts", Player.Texts());
		Tap("5 Rockets");
		Tap("tick");
		Player.Run(2);

		// The purchase of 5 rockets adds to the 4 shown on the button, giving 9.
		Assert.Equal(9, Data.Nitros);
		Assert.Contains("rocketButton: 9 (locked)", Options);
		Tap("Back");
		Assert.Contains("VS Race", Options);
	}

	[Fact]
	public void RestoreFindsNothingPaidAndLosingTheNetworkLocksThePacks()
	{
		Start(3);
		Tap("coin");
		Tap("Restore Purchases");
		Assert.Contains("Purchases restored", Player.Texts());
		Player.Run(2);
		Assert.Equal(1, Data.CoinsMultiplier);

		// Losing the network while the shop is open relabels the packs as Offline and locks them.
		BFStore.SharedInstance.NetworkAvailable = false;
		Player.Run(1);
		Assert.Contains("1,000 Coins Offline (locked)", Options);
	}

	[Fact]
	public void AShopOpenedOfflineSaysSo()
	{
		BFStore.SharedInstance.NetworkAvailable = false;
		Start(3);
		Tap("coin");

		Assert.Contains("The store is offline. Please try again later.", Player.Texts());
		Tap("Back");
		Assert.Contains("Single Player", Options);
	}

	[Fact]
	public void TheKartNameIsTypedAndKept()
	{
		Start(3);
		Tap("My Kart");
		Player.Run(1);
		GameObject.FindWithTag("Main").GetComponent<SCR_input>().OptionAction(80);
		Player.Run(1);
		Assert.Contains("_", Player.Texts());

		Input.inputString = "Zoomx";
		Player.Run(0);
		// The backspace removes the typed "x" and the newline ends entry, which leaves "Zoom".
		Input.inputString = "\b\n";
		Player.Run(1);

		Assert.Equal("Zoom", SCR_customVehicle.vNameCurrent);
		Assert.Contains("Standard Kart", Player.Texts());
	}
}
