/*
 * Drives the level-side flows through the test host: the episode buttons and level map in the
 * menu, junction taps inside a train level, the level end screen, and the hunt result after the
 * example's hunt command. Each test loads a scene and sends the messages a button would send. It
 * then runs enough frames for tweens and delays to finish, and reads prefs, text meshes, sprite
 * ids and the loaded scene name. The base constructor resets all state, so figures such as the
 * 1000 starting cash and zero XP are those of a fresh run.
 */
using UnityEngine;
using Xunit;

/// <summary>Episodes, the level map, train levels, their end screen and the hunt result.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// True when the episode button's child named after the state is itself active; the activity of
	/// its parents is not checked.
	/// </summary>
	static bool Shows(string episode, string state)
	{
		return Get(episode).transform.FindChild(state).gameObject.activeSelf;
	}

	[Fact]
	public void EpisodeButtonsShowTheLockAndAnEpisodeUnlocksWithCash()
	{
		// 3000 cash less the 2000 that the unlock takes leaves the 1000 checked below, both in
		// prefs and on the menu's cash label.
		PreferenceManager.setPlayerCash(3000);
		Load("Menu 1");
		Host.Run(0.5f);
		Assert.True(Shows("1", "SerialCurrent"));
		Assert.True(Shows("2", "SerialNew"));
		Send("2", "UnlockEpisode");
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.True(Shows("2", "SerialCurrent"));
		Assert.Equal("1000", Text("cashCurrency"));
	}

	[Fact]
	public void UnlockingWithTooLittleCashOpensTheCashPanel()
	{
		Load("Menu 1");
		Host.Run(0.5f);
		// Default cash is too little for episode 3; the two seconds let the cash panel's tween
		// reach its on-screen spot, which OnScreen compares with positions[0].
		Send("3", "UnlockEpisode", 2f);
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(3));
		Assert.True(OnScreen("CashPanel"));
	}

	[Fact]
	public void TheLevelMapShowsDoneCurrentAndLockedAndPlaysTheCurrentLevel()
	{
		// With level 3 of episode 1 unlocked, the zero-based tiles read: levels1 (level 2) shows
		// the done sprite 2, levels2 (level 3) the current sprite 0 labelled "3", and levels3 the
		// locked sprite 5.
		PreferenceManager.setEpisodeLevelUnlocked(1, 3);
		Load("Menu 1");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("1", "OnSerialHuntPressed");
		Assert.True(Get("LevelSelectScreen").activeSelf);
		Assert.Equal(2, Get<tk2dSprite>("levels1").spriteId);
		Assert.Equal(0, Get<tk2dSprite>("levels2").spriteId);
		Assert.Equal("3", Get("levels2").GetComponentInChildren<TextMesh>().text);
		Assert.Equal(5, Get<tk2dSprite>("levels3").spriteId);
		// onLevelButton plays the current level, so EP1LVL3 loads and selectedLevel follows it.
		Send("LevelSelectScreen", "onLevelButton");
		Assert.Equal("EP1LVL3", Application.loadedLevelName);
		Assert.Equal(3, Constants.selectedLevel);

		// The last level of an episode: the eleven before it are done.
		PreferenceManager.setEpisodeLevelUnlocked(1, 12);
		Load("Menu 1");
		Send("MainMenu", "OnPlayButtonPressed");
		Send("1", "OnSerialHuntPressed");
		Assert.Equal(2, Get<tk2dSprite>("levels0").spriteId);
		Assert.Equal(2, Get<tk2dSprite>("levels10").spriteId);
		Assert.Equal(0, Get<tk2dSprite>("levels11").spriteId);
		Assert.Equal("12", Get("levels11").GetComponentInChildren<TextMesh>().text);
	}

	[Fact]
	public void ATapOnAJunctionTurnsItAQuarterCountsAMoveAndPassesTheTutorialStep()
	{
		Load("EP1LVL1");
		// Two taps at the same point with a frame between them. Once the rotation's scheduled
		// completion has passed at 1.1 seconds, the junction has turned a quarter: 0.25 × 360 = 90
		// degrees about y, compared to three decimal places.
		Host.Tap(100, 100);
		Host.Step();
		Host.Tap(100, 100);
		Host.Run(1.1f);
		Assert.Equal(90f, Get("Junction1").transform.localRotation.eulerAngles.y, 3);
		Assert.Equal("1", Text("movesText"));
		Assert.False(Get("TutorialHint").activeSelf);
		// A tap at another point counts as a second move.
		Host.Tap(200, 100);
		Host.Run(1.1f);
		Assert.Equal("2", Text("movesText"));
	}

	[Fact]
	public void NoTurnWhilePausedOrInTheTutorial()
	{
		Load("EP1LVL1");
		// Each blocking flag is set on its own, so a turn under either one would leave a non-zero
		// angle or move count.
		Hud.IsPaused = true;
		Host.Tap(100, 100);
		Host.Run(1.1f);
		Hud.IsPaused = false;
		TutorialScript.tutorialStarted = true;
		Host.Tap(100, 100);
		Host.Run(1.1f);
		Assert.Equal(0f, Get("Junction1").transform.localRotation.eulerAngles.y);
		Assert.Equal("0", Text("movesText"));
	}

	[Fact]
	public void AWinPaysPerStarUnlocksTheNextLevelAndKeepsTheBestStars()
	{
		Load("EP1LVL1");
		LevelCompleteFailScript end = Get<LevelCompleteFailScript>("LevelEnd");
		// Two stars from the 1000 start give cash 1200, 20 XP and level 2 unlocked; after 2.5
		// seconds only the first star's sound is playing.
		end.ShowLevelEndScreen(true, 2, "");
		Host.Run(2.5f);
		Assert.Equal(1200, PreferenceManager.getPlayerCash());
		Assert.Equal(20, PreferenceManager.getXP());
		Assert.Equal(2, PreferenceManager.getEpisodeLevelUnlocked(1));
		Assert.Equal("1200", Text("cashText"));
		Assert.True(Get("winContext").activeSelf);
		Assert.True(Get<AudioSource>("stars1").isPlaying);
		Assert.False(Get<AudioSource>("stars2").isPlaying);
		// A later one-star win does not lower the two stars already stored.
		end.ShowLevelEndScreen(true, 1, "");
		Assert.Equal(2, PreferenceManager.getEpisodeLevelStars(1, 1));
	}

	[Fact]
	public void TheHudAndTheMenusEnergyBarStartFromThePlayersValues()
	{
		SetEnergy(1);
		PreferenceManager.setXP(85);
		Load("Menu 1");
		Assert.Equal(0.2f, Get<MainMenu>("MainMenu").mEnergyBar.filler.localScale.x, 3);
		Load("EP1LVL1");
		Assert.Equal("1000", Text("cashText"));
		Assert.Equal("2", Text("levelText"));
	}

	[Fact]
	public void CrossingAnXpThresholdShowsTheLevelUpScreen()
	{
		// From 40 XP a one-star win reaches level 2 and brings the level-up screen on screen.
		PreferenceManager.setXP(40);
		Load("EP1LVL1");
		Get<LevelCompleteFailScript>("LevelEnd").ShowLevelEndScreen(true, 1, "");
		Host.Run(1);
		Assert.True(OnScreen("levelUpScreen"));
		Assert.Equal("2", Text("levelText"));
	}

	[Fact]
	public void AFailShowsItsReasonAndPaysNothing()
	{
		Load("EP1LVL1");
		Get<LevelCompleteFailScript>("LevelEnd").ShowLevelEndScreen(false, 0, "Trains crashed");
		Assert.Equal("Trains crashed", Text("failReasonText"));
		Assert.True(Get("failContext").activeSelf);
		Assert.False(Get("winContext").activeSelf);
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
	}

	[Fact]
	public void NextLoadsTheNextLevelWithEnergyElseOpensAddEnergy()
	{
		// With one energy, Next spends it and loads EP1LVL2; at zero energy the scene stays and
		// the add-energy panel comes on screen instead.
		SetEnergy(1);
		Load("EP1LVL1");
		Send("LevelEnd", "OnNext");
		Assert.Equal("EP1LVL2", Application.loadedLevelName);
		Assert.Equal(0f, EnergyManager.EnergyValue);
		Send("LevelEnd", "OnNext");
		Assert.Equal("EP1LVL2", Application.loadedLevelName);
		Assert.True(OnScreen("addEnergyScreen"));
	}

	[Fact]
	public void AHuntResultCreditsItsRewardsOnceAndCountsTheHunt()
	{
		// Selected_Level picks level 2 for the analytics line. A win of 200 cash on 1000 gives
		// 1200, 5 gold ends at 15 coins, 3 head shots show as "30", and both the hunt count and
		// totalKP become 1.
		Constants.Selected_Level = 2;
		Load("ShipLevel2");
		EndHunt("won", 200, 5, 3);
		Host.Run(3);
		Assert.Equal(1200, PreferenceManager.getPlayerCash());
		Assert.Equal(15, PreferenceManager.getPlayerCoins());
		Assert.Equal(20, PreferenceManager.getXP());
		Assert.Equal(1, PreferenceManager.getHuntsNumber());
		Assert.Equal("1", Text("totalKP"));
		Assert.Equal("200", Text("CashReward"));
		Assert.Equal("30", Text("HeadShots"));
		Assert.Equal(1, Logged("[GA] Level2:Success"));
	}

	[Fact]
	public void ABittenHuntFailsPlaysTheBiteAndPaysNoXpOnlyAfterTheWait()
	{
		Load("ShipLevel1");
		// A bite fails the hunt at once and shows the bite mark with zero head shots. The 100 cash
		// arrives only after the further four seconds, and no XP is paid.
		EndHunt("bitten", 100, 0, 3);
		Host.Run(0.6f);
		Assert.True(OnScreen("BiteMark"));
		Assert.Equal("0", Text("HeadShots"));
		Assert.Equal(1, Logged("[GA] Level1:Failure"));
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
		Host.Run(4);
		Assert.Equal(1100, PreferenceManager.getPlayerCash());
		Assert.Equal(0, PreferenceManager.getXP());
	}

	[Fact]
	public void AHuntWhoseXpCrossesALevelShowsTheLevelUpOnTheNextMenuStart()
	{
		PreferenceManager.setGameTutorialShown();
		Load("ShipLevel1");
		// 500 cash won is enough XP for a level, and the level-up screen waits for the next menu
		// start, where LevelUp shows level 2.
		EndHunt("won", 500);
		Send("LevelWinFail", "OnMainMenu", 2f);
		Assert.Equal("Menu 1", Application.loadedLevelName);
		Assert.True(OnScreen("LevelUp"));
		Assert.Equal("2", Text("levelUpScreenVal"));
	}

	[Fact]
	public void HeroLevelGoldIsPaidOnlyTheFirstTime()
	{
		// Hero level 6 won twice with 5 gold each still ends at 15 coins, so the second win adds
		// none, and its result screen shows a total reward of 0.
		Constants.Selected_Level = 6;
		Load("ShipLevel6");
		EndHunt("won", 0, 5);
		Load("ShipLevel6");
		EndHunt("won", 0, 5);
		Host.Run(1);
		Assert.Equal(15, PreferenceManager.getPlayerCoins());
		Assert.Equal("0", Text("TotalReward"));
	}

	[Fact]
	public void RetryReplaysTheHuntWithEnergyElseGoesToTheMenu()
	{
		// One energy covers a single retry; the second retry, at zero energy, goes to Menu 1
		// instead.
		SetEnergy(1);
		Load("ShipLevel1");
		EndHunt("lost");
		Send("LevelWinFail", "OnRetry");
		Assert.Equal("ShipLevel1", Application.loadedLevelName);
		Assert.Equal(0f, EnergyManager.EnergyValue);
		EndHunt("lost");
		Send("LevelWinFail", "OnRetry");
		Assert.Equal("Menu 1", Application.loadedLevelName);
	}
}
