/*
 * Drives the store screen of the menu scene through its messages and checks the stored gun data
 * and the labels it shows. Damage and reload time move between a minimum and a maximum in nine
 * equal steps. Upgrades are paid in cash at low levels and in gold above level five. Buying or
 * upgrading without enough money opens the in-app store instead. Stat arrays are indexed from 0,
 * while unlock and selection ids start at 1, so Rifle2 reads the stats at index 1 but unlocks and
 * equips id 2.
 */
using System;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// One upgrade's damage gain is a ninth of the gun's min-to-max range, since nine upgrades
	/// cover it; with a minimum of 10 and a maximum of 55, each step adds 5.
	/// </summary>
	static float DamageStep(int gun)
	{
		return (STATCONSTANTS.GunMaxDamage[gun] - STATCONSTANTS.GunMinDamage[gun]) / 9f;
	}

	/// <summary>
	/// The upgrade call takes a change, not a target, so this passes the difference to reach an
	/// absolute level; going from level 2 to 10 passes 8.
	/// </summary>
	static void SetDamageLevel(int gun, int level)
	{
		PreferenceManager.upgradeAirGunDamageLevel(gun, level - PreferenceManager.getAirGunDamageLevel(gun));
	}

	void SignIn()
	{
		// Signs in the local user so that achievements reach the log; the result passed to the
		// callback is ignored.
		Social.localUser.Authenticate(success => { });
	}

	[Fact]
	public void BrowsingAGunShowsItsStatsCostsLockAndModel()
	{
		Load("Menu 1");
		Send("Store", "Rifle2");
		// At level 0 the label shows the minimum damage as an int, then the gain from the next
		// step.
		Assert.Equal((int)STATCONSTANTS.GunMinDamage[1] + " + " + (int)DamageStep(1), Text("DamageText"));
		Assert.Equal(new UpgradePrices().GetDamageCost(0).ToString(), Text("DamageText1"));
		// A level-0 upgrade is priced in cash, so the row shows the cash icon.
		Assert.Equal("icon-cash", Get("DamageTextRow").transform.FindChild("CashIcon").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(STATCONSTANTS.gunCashGoldPrice[1].ToString(), Text("GunPrice"));
		Assert.True(Get("ButtonBuyGun").activeSelf);
		Assert.False(Get("ButtonquipGun").activeSelf);
		Assert.True(Get("GunsModelArray1").activeSelf);
		Assert.False(Get("GunsModelArray0").activeSelf);

		// The snipers are guns of their own, not the first four rifles.
		Send("Store", "Sniper1");
		// Sniper1 reads the stats and price at index 4, after the four rifles at indices 0 to 3.
		Assert.Equal((int)STATCONSTANTS.GunMinDamage[4] + " + " + (int)DamageStep(4), Text("DamageText"));
		Assert.Equal(STATCONSTANTS.gunCashGoldPrice[4].ToString(), Text("GunPrice"));
		Assert.True(Get("ButtonBuyGun").activeSelf);
	}

	[Fact]
	public void SelectingAGunEquipsItOnlyWhenUnlocked()
	{
		Load("Menu 1");
		Send("Store", "Rifle2");
		Send("Store", "OnSelectGun");
		// Rifle2 is still locked, so selecting it leaves the equipped gun at 1.
		Assert.Equal(1, PreferenceManager.getSelectedGun());
		PreferenceManager.setGunUnlocked(2);
		Send("Store", "OnSelectGun");
		Assert.Equal(2, PreferenceManager.getSelectedGun());
		Assert.True(Get("equippedButton").activeSelf);
	}

	[Fact]
	public void UpgradingAStatWithCashAsksChargesAndAddsTheDisplayedGunsStep()
	{
		Load("Menu 1");
		Send("Store", "Rifle2");
		Send("Store", "upgradeDamage");
		Assert.True(OnScreen("UpgradeConfirmation"));
		// Opening the confirmation charges nothing yet.
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
		Send("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(1000 - new UpgradePrices().GetDamageCost(0), PreferenceManager.getPlayerCash());
		Assert.Equal(STATCONSTANTS.GunMinDamage[1] + DamageStep(1), PreferenceManager.getAirGunDamage(1), 3);
		Assert.Equal(1, PreferenceManager.getAirGunDamageLevel(1));
		// The upgrade stays pending until the menu leaves the store, where it is kept or rolled
		// back.
		Assert.True(ItemUpgradeManager.getIsUpgradePending());
		Assert.False(OnScreen("UpgradeConfirmation"));
	}

	[Fact]
	public void NineUpgradesTakeAStatFromItsMinToItsMaxAndTheTenthIsTheCap()
	{
		PreferenceManager.setPlayerCash(100000);
		PreferenceManager.setPlayerCoins(100000);
		Load("Menu 1");
		Send("Store", "Rifle3");
		for(int i = 0; i < 9; i++)
		{
			// Nine confirmed upgrades take damage from level 0 to its maximum.
			Send("Store", "upgradeDamage", 0.1f);
			Send("Store", "OnUpgradeConfirmationYes", 0.1f);
		}
		Assert.Equal(STATCONSTANTS.GunMaxDamage[2], PreferenceManager.getAirGunDamage(2), 2);
		// At level 10 the gun is capped: its upgrade button is hidden and the label shows no next
		// step.
		SetDamageLevel(2, 10);
		// Sending Rifle3 again refreshes the panel for the new level.
		Send("Store", "Rifle3");
		Assert.False(Get("upgradeButtons2").activeSelf);
		Assert.DoesNotContain("+", Text("DamageText"));
	}

	[Fact]
	public void UpgradeAboveLevelFiveIsPaidInGold()
	{
		PreferenceManager.setPlayerCoins(1000);
		// At level 6 the next damage upgrade costs GetDamageCostGold(6) in coins and leaves the
		// cash alone.
		SetDamageLevel(0, 6);
		Load("Menu 1");
		Send("Store", "upgradeDamage");
		Send("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(1000 - new UpgradePrices().GetDamageCostGold(6), PreferenceManager.getPlayerCoins());
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
		Assert.Equal("gold-icon", Get("DamageTextRow").transform.FindChild("CashIcon").GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void UpgradeWithTooLittleCashSuggestsTheCoveringPack()
	{
		PreferenceManager.setPlayerCash(0);
		Load("Menu 1");
		Send("Store", "upgradeDamage");
		// With no cash the confirmation never opens; instead the IAP view opens and the 650 pack
		// is logged as the suggestion.
		Assert.False(OnScreen("UpgradeConfirmation"));
		Assert.True(Get<MainMenu>("MainMenu").isIAPView);
		Assert.Equal(1, Logged("[GA] :BuyCash650"));
	}

	[Fact]
	public void TheAllGunsAchievementNeedsEveryGunFullyUpgraded()
	{
		SignIn();
		PreferenceManager.setPlayerCash(100000);
		for(int gun = 0; gun < 12; gun++)
		{
			// Gun 0 is left one damage level short, so the upgrade sent below completes it; every
			// other stat on all twelve guns reaches level 9.
			PreferenceManager.upgradeAirGunDamageLevel(gun, gun == 0 ? 8 : 9);
			PreferenceManager.upgradeAirGunStabilityLevel(gun, 9);
			PreferenceManager.upgradeAirGunZoomLevel(gun, 9);
			PreferenceManager.upgradeAirGunCapacityLevel(gun, 9);
		}
		// Lowering gun 5's stability by one stops the first attempt from earning the achievement.
		PreferenceManager.upgradeAirGunStabilityLevel(5, -1);
		Load("Menu 1");
		Send("Store", "upgradeDamage");
		Send("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(0, Logged("[Social] achievement YOUR_ACHIEVEMENT_ID_3 100%"));
		PreferenceManager.upgradeAirGunStabilityLevel(5, 1);
		// The first attempt already raised gun 0 to level 9, so its damage goes back to 8 for the
		// second upgrade to complete the set.
		SetDamageLevel(0, 8);
		Send("Store", "upgradeDamage");
		Send("Store", "OnUpgradeConfirmationYes");
		Assert.Equal(1, Logged("[Social] achievement YOUR_ACHIEVEMENT_ID_3 100%"));
	}

	[Fact]
	public void BuyingAGunWithEnoughMoneyChargesAndUnlocksIt()
	{
		PreferenceManager.setPlayerCoins(100);
		Load("Menu 1");
		Send("Store", "Rifle2");
		Send("Store", "OnBuyGun");
		// Guns are paid for in coins, not cash.
		Assert.Equal(100 - STATCONSTANTS.gunCashGoldPrice[1], PreferenceManager.getPlayerCoins());
		Assert.True(Constants.getIsGunUnLocked(2));
		Assert.Equal(1, Logged("[GA] GoldGun" + STATCONSTANTS.gunCashGoldPrice[1]));
		Assert.Equal(1, Logged("[Audio] play gunBuySound"));
		Assert.True(Get("ButtonquipGun").activeSelf);
		Assert.False(OnScreen("ConnectingScreen"));
		Assert.Equal(PreferenceManager.getPlayerCoins().ToString(), Text("txtPlayerCoins"));
	}

	[Fact]
	public void BuyingAGunWithTooLittleMoneySuggestsThePackAndReopensTheCoinsTabOnCancel()
	{
		Load("Menu 1");
		Send("Store", "Special4");
		Send("Store", "OnBuyGun", 2f);
		// Without enough coins, buying starts the cash_pack_6 purchase; left unpaid, the gun stays
		// locked and the IAP screen comes back on its coins tab.
		Assert.Equal(1, Logged("[Store] purchase cash_pack_6"));
		Assert.Equal(1, Logged("[GA] Level1:Store:Coins520"));
		Assert.False(Constants.getIsGunUnLocked(12));
		Assert.True(OnScreen("IAPScreen"));
		Assert.True(OnScreen("CoinsPanel"));
	}

	[Fact]
	public void APromotedGunIsBoughtAtItsDiscount()
	{
		// The promotion needs its timer set an hour ahead and a flag saying it was shown.
		PlayerPrefs.SetString("PromoTimer", DateTime.Now.AddHours(1).Ticks.ToString());
		PlayerPrefs.SetInt("IsPromoShown", 1);
		Constants.discountedWeaponInfo = new DiscountedWeaponInfo { id = 2, discountedbuyingAmount = 8 };
		Load("Menu 1");
		Send("Store", "Rifle2");
		Assert.Equal("8", Text("GunPrice"));
		Send("Store", "OnBuyGun");
		// Clearing the static discount right away keeps it from carrying into other tests, even if
		// an assert below fails.
		Constants.discountedWeaponInfo = null;
		// Paying the discounted 8 leaves 2 coins, so the starting coin balance here is 10.
		Assert.Equal(2, PreferenceManager.getPlayerCoins());
		Assert.True(Constants.getIsGunUnLocked(2));
	}

	[Fact]
	public void AReloadUpgradeBringsTheTimeANinthTowardItsMin()
	{
		Load("Menu 1");
		NewStoreScript store = Get<NewStoreScript>("Store");
		// The price is read before the upgrade so it can be compared with the higher price that
		// follows.
		int price = store.getNewGunUpgradePrice(1);
		Send("Store", "onUpgradeGunPressed");
		// Reload time goes down from its maximum toward its minimum, so one upgrade takes off a
		// ninth of the range.
		float ninth = (STATCONSTANTS.GunMaxReloadTime[0] - STATCONSTANTS.GunMinReloadTime[0]) / 9f;
		Assert.Equal(STATCONSTANTS.GunMaxReloadTime[0] - ninth, store.getReloadTime(1), 3);
		Assert.Equal(1000 - price, PreferenceManager.getPlayerCash());
		Assert.True(store.getNewGunUpgradePrice(1) > price);
	}
}
