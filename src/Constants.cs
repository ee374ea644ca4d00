using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Flow flags and per-hunt values shared between scenes, plus small text helpers.
/// </summary>
public static class Constants {

	public enum Android_Scene {MENU, LOADING, LEVELFAILCOMPLETE, STORE, GAMEPLAY};

	public static Android_Scene Current_Scene = Android_Scene.MENU;

	// Scene flow
	public static bool FromNextOrMenu;
	public static bool isComingFromGameplay;
	public static bool isComingFromTutorial;
	public static bool isComingForEpisodes;
	public static bool LevelSwitchFromMenu;
	public static bool StoreFromMenu;
	public static bool isBackButtonDisabled;
	public static bool IsBackAllowed;
	public static bool BeginPressed;
	public static bool CashSelected;
	public static bool ShouldShowLevelUp;
	public static bool shouldShowUpgradeSuggestion;
	public static int UpgradeSuggestionType;
	public static int PlayCount;
	public static string IAPEventFlowString = "";
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();

	// Promo weapon
	public static bool shouldShowPromoWeapon;
	public static bool hasPlayedWithPromo;
	public static bool retryWithPromoTank;
	public static DiscountedWeaponInfo discountedWeaponInfo;

	// Sniper hunts: CURRENT_EPISODE and Selected_Level (-1 is a random hunt)
	public static int CURRENT_EPISODE = 1;
	public static int Selected_Level = 1;

	// Train levels: selectedEpisode and selectedLevel
	public static int selectedEpisode = 1;
	public static int selectedLevel = 1;

	// Per-hunt values, cleared by reset()
	public static bool isGameOver;
	public static bool isDeadByBite;
	public static int currentCash;
	public static int currentCoin;
	public static int Level_XP;
	public static string Level_Message = "";
	public static int HeadShots;
	public static int WingShots;
	public static int KIll_count_dragons;
	public static int Total_Dragons;
	public static int Bullet_Fired;

	/// <summary>
	/// Clears the per-hunt values. The flow flags that MainMenu.Start reads afterwards are kept.
	/// </summary>
	public static void reset()
	{
		isGameOver = false;
		isDeadByBite = false;
		currentCash = 0;
		currentCoin = 0;
		Level_XP = 0;
		Level_Message = "";
		HeadShots = 0;
		WingShots = 0;
		KIll_count_dragons = 0;
		Total_Dragons = 0;
		Bullet_Fired = 0;
		BeginPressed = false;
	}

	public static bool getIsGunUnLocked(int gunId)
	{
		return PreferenceManager.getGunUnlocked(gunId);
	}

	/// <summary>
	/// Wraps the words into lines of at most maxCharsPerLine characters; a longer word keeps a line
	/// to itself.
	/// </summary>
	public static string ResolveTextSize(string text, int maxCharsPerLine)
	{
		string result = "";
		string line = "";
		foreach(string word in text.Split(' '))
		{
			if(line.Length > 0 && line.Length + 1 + word.Length > maxCharsPerLine)
			{
				result += line + "\n";
				line = word;
			}
			else
			{
				line = line.Length > 0 ? line + " " + word : word;
			}
		}
		return result + line;
	}

	/// <summary>
	/// Counts the text from one number to the other over time seconds, on host's coroutines.
	/// </summary>
	public static void AnimateText(MonoBehaviour host, TextMesh text, int from, int to, int time)
	{
		host.StartCoroutine(countText(text, from, to, time));
	}

	static IEnumerator countText(TextMesh text, int from, int to, int time)
	{
		float elapsed = 0f;
		while(elapsed < time)
		{
			text.text = ((int)(from + (to - from) * (elapsed / time))).ToString();
			yield return null;
			elapsed += Time.deltaTime;
		}
		text.text = to.ToString();
	}
}
