/*
 * Keeps the player's saved state as PlayerPrefs keys, each read with a default that applies until
 * it is first written. Balances and gun stats change through read-modify-write helpers. The XP
 * level and bar are derived from a fixed threshold table, and episode progress is stored per
 * episode and per level. Key names are a fixed word plus the id, index or episode, so the same
 * number always reaches the same entry.
 */
using UnityEngine;
using System;

/// <summary>
/// The player's saved data: balances, guns, settings, XP, episodes and counters, all in PlayerPrefs.
/// </summary>
public static class PreferenceManager {

	/// <summary>
	/// Total XP at which each level starts: level 1 at 0, level 2 at 50, and so on.
	/// </summary>
	static int[] xpLevelThresholds = {0, 50, 120, 220, 350, 520, 730, 990, 1300, 1700, 2200, 2800, 3500, 4300, 5200};

	public static bool AdsRemoved
	{
		// Flags are stored as 1 or 0, and any stored value other than 1 reads as false.
		get { return PlayerPrefs.GetInt("AdsRemoved", 0) == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static bool HasLogIn
	{
		get { return PlayerPrefs.GetInt("HasLogIn", 0) == 1; }
		set { PlayerPrefs.SetInt("HasLogIn", value ? 1 : 0); }
	}

	public static bool HasRatedUs
	{
		// This is read-only here, and nothing in this class writes HasRatedUs.
		get { return PlayerPrefs.GetInt("HasRatedUs", 0) == 1; }
	}

	public static int NumberOfTimesGameIsPlayed
	{
		get { return PlayerPrefs.GetInt("NumberOfTimesGameIsPlayed", 0); }
		set { PlayerPrefs.SetInt("NumberOfTimesGameIsPlayed", value); }
	}

	public static int NumberOfTimesTillSuggestion
	{
		// Reads 3 until a value is written.
		get { return PlayerPrefs.GetInt("NumberOfTimesTillSuggestion", 3); }
		set { PlayerPrefs.SetInt("NumberOfTimesTillSuggestion", value); }
	}

	public static bool HasPlayedOnce()
	{
		return PlayerPrefs.GetInt("HasPlayedOnce", 0) == 1;
	}

	public static void SetHasPlayedOnce(bool value)
	{
		PlayerPrefs.SetInt("HasPlayedOnce", value ? 1 : 0);
	}

	// Balances

	public static int getPlayerCash()
	{
		// A new player starts with 1000 cash, and the coins below start at 10.
		return PlayerPrefs.GetInt("PlayerCash", 1000);
	}

	public static void setPlayerCash(int value)
	{
		PlayerPrefs.SetInt("PlayerCash", value);
	}

	public static void incrementPlayerCash(int amount)
	{
		// Read-modify-write with no clamp: 300 cash decremented by 500 stores -200.
		setPlayerCash(getPlayerCash() + amount);
	}

	public static void decrementPlayerCash(int amount)
	{
		setPlayerCash(getPlayerCash() - amount);
	}

	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt("PlayerCoins", 10);
	}

	public static void setPlayerCoins(int value)
	{
		PlayerPrefs.SetInt("PlayerCoins", value);
	}

	public static void incrementPlayerCoins(int amount)
	{
		setPlayerCoins(getPlayerCoins() + amount);
	}

	public static void decrementPlayerCoins(int amount)
	{
		setPlayerCoins(getPlayerCoins() - amount);
	}

	// Guns. Ids are 1-based; the stat getters and setters take the 0-based index.

	public static int getSelectedGun()
	{
		// Gun id 1 is the default selection and, below, the only gun unlocked by default.
		return PlayerPrefs.GetInt("SelectedGun", 1);
	}

	public static void setSelectedGun(int gunId)
	{
		PlayerPrefs.SetInt("SelectedGun", gunId);
	}

	public static bool getGunUnlocked(int gunId)
	{
		return PlayerPrefs.GetInt("GunUnlocked" + gunId.ToString(), gunId == 1 ? 1 : 0) == 1;
	}

	public static void setGunUnlocked(int gunId)
	{
		PlayerPrefs.SetInt("GunUnlocked" + gunId.ToString(), 1);
	}

	public static void setGunUpgrading(int gunIndex, int value)
	{
		PlayerPrefs.SetInt("GunUpgrading" + gunIndex.ToString(), value);
	}

	public static float getReloadTime(int gunId)
	{
		// Reload time is keyed by the 1-based id and defaults to GunMaxReloadTime[gunId - 1], so
		// id 1 reads element 0.
		return PlayerPrefs.GetFloat("ReloadTime" + gunId.ToString(), STATCONSTANTS.GunMaxReloadTime[gunId - 1]);
	}

	public static void setReloadTime(int gunId, float seconds)
	{
		PlayerPrefs.SetFloat("ReloadTime" + gunId.ToString(), seconds);
	}

	public static float getAirGunDamage(int index)
	{
		// The stat getters take the 0-based index directly. Until it is set, damage is the
		// GunMinDamage entry at that index.
		return PlayerPrefs.GetFloat("AirGunDamage" + index.ToString(), STATCONSTANTS.GunMinDamage[index]);
	}

	public static void setAirGunDamage(int index, float value)
	{
		PlayerPrefs.SetFloat("AirGunDamage" + index.ToString(), value);
	}

	public static void upgradeAirGunDamage(int index, float step)
	{
		// Adds step to the stored or default value, so a gun still at its default d is saved as d
		// + step.
		setAirGunDamage(index, getAirGunDamage(index) + step);
	}

	public static int getAirGunDamageLevel(int index)
	{
		// Upgrade levels count up from 0.
		return PlayerPrefs.GetInt("AirGunDamageLevel" + index.ToString(), 0);
	}

	public static void setAirGunDamageLevel(int index, int level)
	{
		PlayerPrefs.SetInt("AirGunDamageLevel" + index.ToString(), level);
	}

	public static void upgradeAirGunDamageLevel(int index, int step)
	{
		// Raises the level the same way, so level 2 with step 1 becomes 3.
		setAirGunDamageLevel(index, getAirGunDamageLevel(index) + step);
	}

	public static float getAirGunStability(int index)
	{
		// Stability defaults to the GunMinArmor entry at the same index.
		return PlayerPrefs.GetFloat("AirGunStability" + index.ToString(), STATCONSTANTS.GunMinArmor[index]);
	}

	public static void setAirGunStability(int index, float value)
	{
		PlayerPrefs.SetFloat("AirGunStability" + index.ToString(), value);
	}

	public static void upgradeAirGunStability(int index, float step)
	{
		setAirGunStability(index, getAirGunStability(index) + step);
	}

	public static int getAirGunStabilityLevel(int index)
	{
		return PlayerPrefs.GetInt("AirGunStabilityLevel" + index.ToString(), 0);
	}

	public static void setAirGunStabilityLevel(int index, int level)
	{
		PlayerPrefs.SetInt("AirGunStabilityLevel" + index.ToString(), level);
	}

	public static void upgradeAirGunStabilityLevel(int index, int step)
	{
		setAirGunStabilityLevel(index, getAirGunStabilityLevel(index) + step);
	}

	public static float getAirGunZoom(int index)
	{
		// Zoom defaults to the GunMinBarrel entry at the same index.
		return PlayerPrefs.GetFloat("AirGunZoom" + index.ToString(), STATCONSTANTS.GunMinBarrel[index]);
	}

	public static void setAirGunZoom(int index, float value)
	{
		PlayerPrefs.SetFloat("AirGunZoom" + index.ToString(), value);
	}

	public static void upgradeAirGunZoom(int index, float step)
	{
		setAirGunZoom(index, getAirGunZoom(index) + step);
	}

	public static int getAirGunZoomLevel(int index)
	{
		return PlayerPrefs.GetInt("AirGunZoomLevel" + index.ToString(), 0);
	}

	public static void setAirGunZoomLevel(int index, int level)
	{
		PlayerPrefs.SetInt("AirGunZoomLevel" + index.ToString(), level);
	}

	public static void upgradeAirGunZoomLevel(int index, int step)
	{
		setAirGunZoomLevel(index, getAirGunZoomLevel(index) + step);
	}

	public static float getAirGunCapacity(int index)
	{
		// Capacity defaults to the GunMinEngine entry at the same index.
		return PlayerPrefs.GetFloat("AirGunCapacity" + index.ToString(), STATCONSTANTS.GunMinEngine[index]);
	}

	public static void setAirGunCapacity(int index, float value)
	{
		PlayerPrefs.SetFloat("AirGunCapacity" + index.ToString(), value);
	}

	public static void upgradeAirGunCapacity(int index, float step)
	{
		setAirGunCapacity(index, getAirGunCapacity(index) + step);
	}

	public static int getAirGunCapacityLevel(int index)
	{
		return PlayerPrefs.GetInt("AirGunCapacityLevel" + index.ToString(), 0);
	}

	public static void setAirGunCapacityLevel(int index, int level)
	{
		PlayerPrefs.SetInt("AirGunCapacityLevel" + index.ToString(), level);
	}

	public static void upgradeAirGunCapacityLevel(int index, int step)
	{
		setAirGunCapacityLevel(index, getAirGunCapacityLevel(index) + step);
	}

	public static int getPlayeHealth()
	{
		// Health reads 100 until a value is stored.
		return PlayerPrefs.GetInt("PlayerHealth", 100);
	}

	public static int getInvisiabilityLevel()
	{
		return PlayerPrefs.GetInt("InvisibilityLevel", 0);
	}

	// Settings

	public static bool getSoundStatus()
	{
		// Sound, music and notifications are on until switched off.
		return PlayerPrefs.GetInt("SoundStatus", 1) == 1;
	}

	public static void setSoundStatus(bool on)
	{
		PlayerPrefs.SetInt("SoundStatus", on ? 1 : 0);
	}

	public static bool getMusicStatus()
	{
		return PlayerPrefs.GetInt("MusicStatus", 1) == 1;
	}

	public static void setMusicStatus(bool on)
	{
		PlayerPrefs.SetInt("MusicStatus", on ? 1 : 0);
	}

	public static bool getNotificationStatus()
	{
		return PlayerPrefs.GetInt("NotificationStatus", 1) == 1;
	}

	public static void setNotificationStatus(bool on)
	{
		PlayerPrefs.SetInt("NotificationStatus", on ? 1 : 0);
	}

	// XP

	public static int getXP()
	{
		return PlayerPrefs.GetInt("XP", 0);
	}

	public static void setXP(int xp)
	{
		PlayerPrefs.SetInt("XP", xp);
	}

	public static int getXP_LEVEL()
	{
		int xp = getXP();
		int level = 0;
		// Counts the thresholds at or below the XP. For 130 XP it passes 0, 50 and 120, giving
		// level 3, and 5200 or more gives level 15.
		while(level < xpLevelThresholds.Length && xp >= xpLevelThresholds[level])
		{
			level++;
		}
		return level;
	}

	/// <summary>
	/// Also gives the XP gained in this level (current) and the XP this level spans (max); the top
	/// level reads as a full bar.
	/// </summary>
	public static int getXP_LEVEL(ref int current, ref int max)
	{
		int level = getXP_LEVEL();
		if(level < xpLevelThresholds.Length)
		{
			// For 130 XP at level 3, current is 130 - 120 = 10 and max is 220 - 120 = 100, so the
			// bar is one tenth full.
			current = getXP() - xpLevelThresholds[level - 1];
			max = xpLevelThresholds[level] - xpLevelThresholds[level - 1];
		}
		else
		{
			// Level 15 has no next threshold, so 1 of 1 fills the bar.
			current = 1;
			max = 1;
		}
		return level;
	}

	// Episodes (train levels), 12 levels each

	public static bool getEpisodeUnlockedStatus(int episode)
	{
		// Episode 1 is unlocked by default, and the others stay locked until set.
		return PlayerPrefs.GetInt("EpisodeUnlocked" + episode.ToString(), episode == 1 ? 1 : 0) == 1;
	}

	public static void setEpisodeUnlockedStatus(int episode, bool unlocked)
	{
		PlayerPrefs.SetInt("EpisodeUnlocked" + episode.ToString(), unlocked ? 1 : 0);
	}

	public static int getEpisodeLevelStars(int episode, int level)
	{
		return PlayerPrefs.GetInt("EpisodeLevelStars" + episode.ToString() + "_" + level.ToString(), 0);
	}

	public static void setEpisodeLevelStars(int episode, int level, int stars)
	{
		PlayerPrefs.SetInt("EpisodeLevelStars" + episode.ToString() + "_" + level.ToString(), stars);
	}

	public static int getEpisodeLevelUnlocked(int episode)
	{
		// Each episode starts with level 1 unlocked.
		return PlayerPrefs.GetInt("EpisodeLevelUnlocked" + episode.ToString(), 1);
	}

	/// <summary>
	/// Only raises the episode's highest unlocked level, and never past its 12th (winning level 12
	/// asks for 13).
	/// </summary>
	public static void setEpisodeLevelUnlocked(int episode, int level)
	{
		// A level at or below the stored one changes nothing.
		if(level > getEpisodeLevelUnlocked(episode))
		{
			PlayerPrefs.SetInt("EpisodeLevelUnlocked" + episode.ToString(), Math.Min(level, 12));
		}
	}

	/// <summary>
	/// The selected episode's current level counted across episodes, e.g. episode 2 level 3 is 15.
	/// </summary>
	public static int getLevelNumber()
	{
		// Uses the episode's highest unlocked level, not Constants.selectedLevel.
		return (Constants.selectedEpisode - 1) * 12 + getEpisodeLevelUnlocked(Constants.selectedEpisode);
	}

	public static int getRandomLevelNumber()
	{
		// Reads 1 until a value is stored, and nothing in this class writes it.
		return PlayerPrefs.GetInt("RandomLevelNumber", 1);
	}

	// Hunts and counters

	public static int getHuntsNumber()
	{
		// The hunt and kill-shot counters start at 0.
		return PlayerPrefs.GetInt("HuntsNumber", 0);
	}

	public static void setHuntsNumber(int value)
	{
		PlayerPrefs.SetInt("HuntsNumber", value);
	}

	public static int getKillShots()
	{
		return PlayerPrefs.GetInt("KillShots", 0);
	}

	public static void setKillShots(int value)
	{
		PlayerPrefs.SetInt("KillShots", value);
	}

	/// <summary>
	/// Marks the level as played (heroes pay gold only the first time).
	/// </summary>
	public static void HasPlayedLevel(int level)
	{
		// There is one key per level number, so each level is marked separately and stays marked.
		PlayerPrefs.SetInt("PlayedLevel" + level.ToString(), 1);
	}

	public static bool HasPlayedLevelAlready(int level)
	{
		return PlayerPrefs.GetInt("PlayedLevel" + level.ToString(), 0) == 1;
	}

	// Tutorials and promo

	public static bool getGameTutorialShowin()
	{
		return PlayerPrefs.GetInt("GameTutorialShown", 0) == 1;
	}

	public static void setGameTutorialShown()
	{
		// Set only to 1 here, and nothing in this class clears it.
		PlayerPrefs.SetInt("GameTutorialShown", 1);
	}

	public static bool getStoreTutorialShown()
	{
		return PlayerPrefs.GetInt("StoreTutorialShown", 0) == 1;
	}

	/// <summary>
	/// End of the promo discount, stored as ticks; DateTime.MinValue when no promo was started.
	/// </summary>
	public static DateTime getPromoTimer()
	{
		// The ticks are stored as a string and read back with long.Parse, so the value round-trips
		// exactly.
		return new DateTime(long.Parse(PlayerPrefs.GetString("PromoTimer", DateTime.MinValue.Ticks.ToString())));
	}

	public static bool getIsPromoShown()
	{
		// False until the flag is stored as 1.
		return PlayerPrefs.GetInt("IsPromoShown", 0) == 1;
	}
}
