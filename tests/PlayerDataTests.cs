/*
 * Checks the stored player state through static managers: spending energy and refilling it over
 * time, XP levels, cash and coin balances, and the upgrade backup that a reset or an unreachable
 * server rolls back. The first four tests call the managers directly. The last two drive the menu
 * scene by sending messages to named objects, then read the stored values back.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The player-data rules the menu and store rest on, and the upgrade backup with its server call.</summary>
public class PlayerDataTests : GameTest
{
	[Fact]
	public void EnergyIsSpentAndRefillsOneUnitPerPeriodOverRealTime()
	{
		Assert.True(EnergyManager.HasEnoughEnergyToPlay());
		EnergyManager.UseEnergy();
		EnergyManager.UseEnergy();
		Assert.Equal(3f, EnergyManager.EnergyValue);
		// Two units are spent and three remain, so 3 of 5 gives 0.6; these two asserts together
		// fix the maximum at five.
		Assert.Equal(0.6f, EnergyManager.EnergyPercentage, 3);
		// Setting the refill start 700 seconds back gives one unit and about 500 seconds to the
		// next, which fits a period of 600 seconds.
		PlayerPrefs.SetString("EnergyRefillStart", DateTime.Now.AddSeconds(-700).Ticks.ToString());
		Assert.Equal(4f, EnergyManager.EnergyValue);
		Assert.InRange(EnergyManager.TimeTillNextEnergy, 490f, 510f);
		SetEnergy(0);
		Assert.False(EnergyManager.HasEnoughEnergyToPlay());
		EnergyManager.FillEnergy();
		Assert.Equal(1f, EnergyManager.EnergyPercentage);
	}

	[Fact]
	public void XpLevelAndBarChangeAtAThreshold()
	{
		int current = 0, max = 0;
		PreferenceManager.setXP(49);
		Assert.Equal(1, PreferenceManager.getXP_LEVEL(ref current, ref max));
		Assert.Equal(49, current);
		// At 49 XP, level 1 is one point short of its 50-point bar; reaching 50 moves to level 2,
		// with the bar restarting at 0 of 70.
		Assert.Equal(50, max);
		PreferenceManager.setXP(50);
		Assert.Equal(2, PreferenceManager.getXP_LEVEL(ref current, ref max));
		Assert.Equal(0, current);
		Assert.Equal(70, max);
	}

	[Fact]
	public void BalancesAddAndSubtract()
	{
		PreferenceManager.incrementPlayerCash(250);
		PreferenceManager.decrementPlayerCash(50);
		PreferenceManager.incrementPlayerCoins(5);
		PreferenceManager.decrementPlayerCoins(15);
		// The starting cash of 1000, plus 250 and minus 50, gives 1200.
		Assert.Equal(1200, PreferenceManager.getPlayerCash());
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
	}

	[Fact]
	public void ResetRestoresTheBackedUpStatsAndRefundsOnce()
	{
		ItemUpgradeManager.LoadBackup();
		PreferenceManager.upgradeAirGunDamage(0, 3f);
		PreferenceManager.upgradeAirGunDamageLevel(0, 1);
		PreferenceManager.decrementPlayerCash(250);
		ItemUpgradeManager.itemUpgraded(250, 0);
		// This second backup is taken while an upgrade is pending, so it must keep the first
		// snapshot, or Reset would restore the upgraded stats instead of the minimum.
		ItemUpgradeManager.LoadBackup();
		ItemUpgradeManager.Reset();
		Assert.Equal(STATCONSTANTS.GunMinDamage[0], PreferenceManager.getAirGunDamage(0));
		Assert.Equal(0, PreferenceManager.getAirGunDamageLevel(0));
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
		// The second Reset finds nothing pending and must not refund the 250 again.
		ItemUpgradeManager.Reset();
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
	}

	[Fact]
	public void AcceptedUpgradesAreKeptBeforeTheMenuGoesBack()
	{
		Load("Menu 1");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("Store", "upgradeDamage");
		Send("Store", "OnUpgradeConfirmationYes");
		// With the server reachable, going back keeps the pending upgrade instead of undoing it.
		Send("MainMenu", "OnBackButtonPressed");
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
		Assert.Equal(1, PreferenceManager.getAirGunDamageLevel(0));
		Assert.Equal(MainMenu.View.START, Get<MainMenu>("MainMenu").currentView);
	}

	[Fact]
	public void UpgradesTheServerCannotTakeAreUndoneAndRefunded()
	{
		GameServer.Reachable = false;
		Load("Menu 1");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("Store", "OnSpecial");
		Send("Store", "upgradeDamage");
		Send("Store", "OnUpgradeConfirmationYes");
		// The special tab shows the gun at index 8, which is the one checked here.
		Assert.Equal(1, PreferenceManager.getAirGunDamageLevel(8));
		Send("MainMenu", "OnBackButtonPressed");
		Send("MainMenu", "OnBackButtonPressed");
		// Only after both back presses is the upgrade undone and the cash back at 1000.
		Assert.Equal(0, PreferenceManager.getAirGunDamageLevel(8));
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
		Assert.Equal(MainMenu.View.START, Get<MainMenu>("MainMenu").currentView);
	}
}
