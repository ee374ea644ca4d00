/*
 * Checks the game's outside services through a scripted host: store purchases and restores,
 * interstitial and banner ads, sign-in with score and achievement reporting, and the server
 * leaderboard. Most tests load a scene and send messages to named objects. They then count
 * matching lines in the host log or read object state, so the exact log strings are part of what
 * is asserted. PlayHunts is shared by the ad tests: it repeats a won hunt and collects which ad
 * units were shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In-app purchases, ads, sign-in and the leaderboard.</summary>
public class ServicesTests : GameTest
{
	[Fact]
	public void AnUnpaidOfferLogsFailOnceHoweverManyOffersWereTapped()
	{
		Load("Menu 1");
		Send("MainMenu", "OnAdCashPressed", 2f);
		Assert.True(OnScreen("CashPanel"));
		Send("IAPScreen", "Offer7Selected");
		Send("IAPScreen", "Offer8Selected");
		// Without SetPaidForTests the store refuses payment, so each tapped offer logs its own
		// failure exactly once and no cash is credited.
		Assert.Equal(1, Logged("[GA] IAPScreen:AddCash:BuyCash650:Fail"));
		Assert.Equal(1, Logged("[GA] IAPScreen:AddCash:BuyCash3100:Fail"));
		Assert.Equal(1000, PreferenceManager.getPlayerCash());
	}

	[Fact]
	public void APaidOfferCreditsItsCashOnce()
	{
		AppStore.SetPaidForTests(true);
		Load("Menu 1");
		Send("MainMenu", "OnAdCashPressed", 2f);
		Send("IAPScreen", "Offer9Selected");
		Send("IAPScreen", "Offer7Selected");
		// Offer 9 adds 5500 and offer 7 adds 650 to the starting 1000, and the label must show the
		// same 7150.
		Assert.Equal(1000 + 5500 + 650, PreferenceManager.getPlayerCash());
		Assert.Equal("7150", Text("cashCurrency"));
		Assert.Equal(1, Logged("[GA] IAPScreen:AddCash:BuyCash5500:Success"));
	}

	[Fact]
	public void TheBackKeyClosesTheIapViewAndGivesInputBack()
	{
		Load("Menu 1");
		Host.Run(1);
		Send("MainMenu", "OnOffersPressed");
		Assert.True(OnScreen("IAPScreen"));
		Assert.True(Get("BackBtn").activeSelf);
		// The first Escape only closes the IAP view and gives input back to the menu; the second,
		// with nothing left open, quits.
		Host.PressKey(KeyCode.Escape);
		Host.Run(1);
		Assert.False(OnScreen("IAPScreen"));
		Assert.False(Get<MainMenu>("MainMenu").isIAPView);
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(1, Logged("[Application] quit"));
	}

	[Fact]
	public void RestoreRemovesAdsOnlyWhenTheStoreHasTheProduct()
	{
		Load("Menu 1");
		Send("MainMenu", "OnRestorePressed");
		// No purchase exists yet, so the restore finds nothing and ads stay on.
		Assert.False(PreferenceManager.AdsRemoved);
		AppStore.SetPaidForTests(true);
		// Buying the product first gives the later restore something to find.
		AppStore.Purchase(InAppHandler.PRODUCT_REMOVE_ADS, (product, paid) => { });
		Send("MainMenu", "OnRestorePressed");
		Assert.True(PreferenceManager.AdsRemoved);
		Assert.False(AdManager.bannerView.isShown);
	}

	[Fact]
	public void APaidLevelSkipWinsTheLevelWithThreeStars()
	{
		AppStore.SetPaidForTests(true);
		Load("EP1LVL1");
		Send("LevelEnd", "OnSkipPressed");
		// A paid skip gives all three stars and unlocks level 2 of episode 1.
		Assert.Equal(3, PreferenceManager.getEpisodeLevelStars(1, 1));
		Assert.Equal(2, PreferenceManager.getEpisodeLevelUnlocked(1));
	}

	/// <summary>Plays hunts and leaves each through its result screen; returns the ad units shown.</summary>
	static List<string> PlayHunts(int count)
	{
		for(int i = 0; i < count; i++)
		{
			Load("ShipLevel1");
			EndHunt("won");
			Send("LevelWinFail", "OnMainMenu");
		}
		// Substring(13) cuts the 13-character prefix "[MoPub] show " and leaves the name of the ad
		// unit.
		return Host.Log.Where(l => l.StartsWith("[MoPub] show ")).Select(l => l.Substring(13)).ToList();
	}

	[Fact]
	public void NoInterstitialBeforeTheFirstPlayThenEveryThirdIsAVideo()
	{
		// Five hunts give four shows because the first play shows none; the third ad shown is the
		// video unit.
		Assert.Equal(new[] { AdManager.MP_AllInterstitial, AdManager.MP_AllInterstitial, AdManager.MP_VIDEO, AdManager.MP_AllInterstitial }, PlayHunts(5));
	}

	[Fact]
	public void NoInterstitialOnceAdsAreRemoved()
	{
		PreferenceManager.AdsRemoved = true;
		Assert.Empty(PlayHunts(4));
		// With ads removed the play counter never moves, so it stays at 0.
		Assert.Equal(0, Constants.PlayCount);
	}

	[Fact]
	public void TheBannerLoadsHiddenInTheMenuAndShowsWhenTheIapScreenCloses()
	{
		Load("Menu 1");
		Assert.True(AdManager.bannerView.isLoaded);
		Assert.False(AdManager.bannerView.isShown);
		// Closing the IAP screen is what shows the banner that loaded hidden.
		Get<InAppScreenHandler>("IAPScreen").OnClosePressed();
		Assert.True(AdManager.bannerView.isShown);
		Assert.Equal(1, Logged("[Upsight] content main_menu"));
	}

	[Fact]
	public void LoginSignsInAndHidesTheButton()
	{
		Load("Menu 1");
		Send("MainMenu", "OnLoginPressed");
		Assert.True(PreferenceManager.HasLogIn);
		Assert.True(Social.localUser.authenticated);
		Assert.False(Get("SigIn_Btn").activeSelf);
	}

	[Fact]
	public void ASignedInHuntReportsItsScoresAndAnUnsignedOneNone()
	{
		Load("ShipLevel1");
		EndHunt("won");
		// A hunt played without sign-in reports no scores.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("[Social] score"));
		PreferenceManager.HasLogIn = true;
		Load("Menu 1");
		Load("ShipLevel1");
		EndHunt("won");
		// The hunt total of 2 also counts the earlier hunt played without sign-in.
		Assert.Equal(1, Logged("[Social] score 2 to YOUR_LEADERBOARD_ID_HUNTS"));
		Assert.Equal(1, Logged("[Social] score 0 to YOUR_LEADERBOARD_ID_XP"));
		Assert.Equal(1, Logged("[Social] score 1 to YOUR_LEADERBOARD_ID_KILLS"));
	}

	[Fact]
	public void TheTopBarShowsThePlayersPercentageFromTheServersBoard()
	{
		// The server's board holds the scores 1 to 99; with 96 kill shots the top bar should read
		// 5% with a 5000 reward.
		GameServer.Scores.AddRange(Enumerable.Range(1, 99));
		PreferenceManager.setKillShots(96);
		Load("Menu 1");
		Host.Step();
		Assert.Equal("5%", Text("position"));
		Assert.Equal("5000", Text("reward"));
	}

	[Fact]
	public void OpeningTheLeaderboardWhileLoadingShowsConnectingUntilItArrives()
	{
		Host.LoadScene("Menu 1");
		Host.Step();
		Get("MainMenu").SendMessage("OnLeaderboardPressed");
		// The scene is stepped only once before the press, so the leaderboard is still loading and
		// the connecting screen sits at its first position.
		Assert.Equal(0, Get<AnimateTweenUsingPositionArray>("ConnectingScreen").currentPosition);
		Host.Run(1);
		Assert.False(OnScreen("ConnectingScreen"));
		Assert.True(OnScreen("Leaderboard"));
	}

	[Fact]
	public void AnUnreachableServerFallsBackToTheMonthlyTab()
	{
		GameServer.Reachable = false;
		Load("Menu 1");
		Host.Step();
		Send("MainMenu", "OnLeaderboardPressed");
		// With the server down, the board opens on the monthly tab and hides the news tab.
		Assert.True(Get("monthlyTab").activeSelf);
		Assert.False(Get("newsTab").activeSelf);
		Assert.False(OnScreen("ConnectingScreen"));

		// Opened while loading: the failure takes the connecting screen down and back closes it.
		Host.LoadScene("Menu 1");
		Host.Step();
		Send("MainMenu", "OnLeaderboardPressed");
		Assert.False(OnScreen("ConnectingScreen"));
		Assert.True(Get("monthlyTab").activeSelf);
		// Once the failure has taken the connecting screen down, Escape must close the
		// leaderboard.
		Host.PressKey(KeyCode.Escape);
		Host.Run(1);
		Assert.False(OnScreen("Leaderboard"));
	}
}
