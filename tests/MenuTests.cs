/*
 * Drives the main menu scene: saved settings and balances shown on start, option toggles, moving
 * between views with buttons and the back key, energy refills for coins, and starting a hunt. Each
 * test loads Menu 1, sends button messages through the base helpers and runs frames for tweens. It
 * then checks prefs, labels, panel positions and the current view.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so it reads the component in the scene loaded last.
	/// </summary>
	MainMenu Menu { get { return Get<MainMenu>("MainMenu"); } }

	[Fact]
	public void MenuStartShowsSavedBalancesSettingsXpAndLevelUp()
	{
		// XP 85 shows as level 2 with the level bar half full, and the level-up flag is cleared
		// once LevelUp is on screen.
		PreferenceManager.setPlayerCash(1234);
		PreferenceManager.setSoundStatus(false);
		PreferenceManager.setXP(85);
		Constants.ShouldShowLevelUp = true;
		Load("Menu 1");
		Assert.Equal("1234", Text("cashCurrency"));
		Assert.Equal("Sounds / Off", Text("soundLabel"));
		Assert.Equal("Music / On", Text("musicLabel"));
		Assert.Equal("2", Text("levelNumber"));
		Assert.Equal(0.5f, Get("levelBar").transform.localScale.x, 3);
		Host.Run(1);
		Assert.True(OnScreen("LevelUp"));
		Assert.False(Constants.ShouldShowLevelUp);
	}

	[Fact]
	public void OptionsToggleAndSaveSettings()
	{
		Load("Menu 1");
		// Each option starts on, so one press of each turns all three off and stops the BG music;
		// a second sound press turns sound back on.
		Send("MainMenu", "OnSoundsPressed");
		Send("MainMenu", "OnMusicPressed");
		Send("MainMenu", "OnNotificationPressed");
		Assert.False(PreferenceManager.getSoundStatus() || PreferenceManager.getMusicStatus() || PreferenceManager.getNotificationStatus());
		Assert.Equal("Music / Off", Text("musicLabel"));
		Assert.Equal("Notification / Off", Text("notificationLabel"));
		Assert.False(Get<AudioSource>("BG").isPlaying);
		Send("MainMenu", "OnSoundsPressed");
		Assert.True(PreferenceManager.getSoundStatus());
		Assert.Equal("Sounds / On", Text("soundLabel"));
	}

	[Fact]
	public void PlayStepsForwardAndBackStepsBackThenQuits()
	{
		Load("Menu 1");
		// Play moves START to START2 to LEVELSSERIAL; Escape and Back each go back one view, and
		// Escape on START logs the quit.
		Send("MainMenu", "OnPlayButtonPressed");
		Assert.Equal(MainMenu.View.START2, Menu.currentView);
		Send("MainMenu", "OnPlayButtonPressed");
		Assert.Equal(MainMenu.View.LEVELSSERIAL, Menu.currentView);
		Assert.True(OnScreen("LevelsMain"));
		Host.PressKey(KeyCode.Escape);
		Host.Run(1);
		Assert.Equal(MainMenu.View.START2, Menu.currentView);
		Send("MainMenu", "OnBackButtonPressed");
		Assert.Equal(MainMenu.View.START, Menu.currentView);
		Assert.True(OnScreen("MainMenuBottomBar"));
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(1, Logged("[Application] quit"));
	}

	[Fact]
	public void BackKeyIsIgnoredDuringATransitionOrTheConnectingScreen()
	{
		Load("Menu 1");
		// SendMessage without Run leaves the view tween running, so Escape is ignored. After the
		// tween ends, the connecting screen blocks Escape until it is hidden.
		Get("MainMenu").SendMessage("OnPlayButtonPressed");
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(MainMenu.View.START2, Menu.currentView);
		Host.Run(1);
		Menu.ShowConnectingScreen("Loading");
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(MainMenu.View.START2, Menu.currentView);
		Menu.HideConnectingScreen();
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(MainMenu.View.START, Menu.currentView);
	}

	[Fact]
	public void EnergyIconsAndRefillForCoinsRefusedWhenFull()
	{
		// With 1500 coins and three energy, a refill costs 1000 coins and fills energy to 5; once
		// energy is full, a second press takes no coins.
		PreferenceManager.setPlayerCoins(1500);
		SetEnergy(3);
		Load("Menu 1");
		Assert.Equal(3, Menu.energyBars.Count(b => b.activeSelf));
		Assert.Equal("will increase in 10 minutes", Text("energyTime"));
		Send("MainMenu", "OnEnergyRefillPressed");
		Assert.Equal(500, PreferenceManager.getPlayerCoins());
		Assert.Equal(5f, EnergyManager.EnergyValue);
		Assert.Equal("is currently full", Text("energyTime"));
		Send("MainMenu", "OnEnergyRefillPressed");
		Assert.Equal(500, PreferenceManager.getPlayerCoins());
	}

	[Fact]
	public void EnergyRefillWithTooFewCoinsOpensTheCoinsPanel()
	{
		// With the default coins the refill fails: energy stays at 2, and the coins panel opens
		// rather than the cash one.
		SetEnergy(2);
		Load("Menu 1");
		Send("MainMenu", "OnEnergyRefillPressed", 2f);
		Assert.Equal(2f, EnergyManager.EnergyValue);
		Assert.True(Menu.isIAPView);
		Assert.False(Constants.CashSelected);
		Assert.True(OnScreen("CoinsPanel"));
	}

	[Fact]
	public void RateUsAfterTheLevelUpRefillsEnergy()
	{
		// With a play count of 3, continuing from the level-up screen opens RateUs, and energy is
		// back at 5.
		Constants.PlayCount = 3;
		SetEnergy(1);
		Load("Menu 1");
		Send("MainMenu", "OnLevelUpContinuePressed");
		Assert.True(OnScreen("RateUs"));
		Assert.Equal(5f, EnergyManager.EnergyValue);
	}

	[Fact]
	public void PlayOnTheLevelsViewSpendsEnergyAfterThreeSecondsAndLoadsTheHunt()
	{
		Load("Menu 1");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("MainMenu", "OnPlayButtonPressed");
		// Third Play on the levels view: after 2.5 seconds nothing is spent yet. By 3.1 seconds
		// one energy is used and ShipLevel1 has loaded by way of LoadingScene.
		Send("MainMenu", "OnPlayButtonPressed", 2.5f);
		Assert.Equal(5f, EnergyManager.EnergyValue);
		Assert.Equal("Menu 1", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal(4f, EnergyManager.EnergyValue);
		Assert.Equal("ShipLevel1", Application.loadedLevelName);
		Assert.Equal(1, Logged("[Scene] load LoadingScene"));
	}

	[Fact]
	public void PlayWithoutEnergyOpensTheEnergyPanel()
	{
		// At zero energy the third Play opens the Energy panel, and the menu stays loaded.
		SetEnergy(0);
		Load("Menu 1");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("MainMenu", "OnPlayButtonPressed", 4f);
		Assert.True(OnScreen("Energy"));
		Assert.Equal("Menu 1", Application.loadedLevelName);
	}
}
