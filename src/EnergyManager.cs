using UnityEngine;
using System;

/// <summary>
/// Play energy: at most 5 units (the 5 energy icons); one unit refills every 10 minutes of real
/// time. The value and the start of the running refill are kept in PlayerPrefs.
/// </summary>
public static class EnergyManager {

	const int MaxEnergy = 5;
	const double RefillSeconds = 600;
	const string KEY_ENERGY = "Energy";
	const string KEY_REFILL_START = "EnergyRefillStart";

	public static float EnergyValue
	{
		get { return refill(); }
	}

	public static float EnergyPercentage
	{
		get { return (float)refill() / MaxEnergy; }
	}

	/// <summary>
	/// Seconds until the next unit; 0 when full.
	/// </summary>
	public static float TimeTillNextEnergy
	{
		get
		{
			if(refill() >= MaxEnergy)
			{
				return 0f;
			}
			return (float)(RefillSeconds - (DateTime.Now - getRefillStart()).TotalSeconds);
		}
	}

	public static bool HasEnoughEnergyToPlay()
	{
		return refill() >= 1;
	}

	public static void UseEnergy()
	{
		int energy = refill();
		if(energy <= 0)
		{
			return;
		}
		// Leaving full starts the refill clock.
		if(energy == MaxEnergy)
		{
			setRefillStart(DateTime.Now);
		}
		PlayerPrefs.SetInt(KEY_ENERGY, energy - 1);
	}

	public static void FillEnergy()
	{
		PlayerPrefs.SetInt(KEY_ENERGY, MaxEnergy);
	}

	/// <summary>
	/// Adds the units earned since the refill started, moves the start on by that many periods, and
	/// returns the value.
	/// </summary>
	static int refill()
	{
		int energy = PlayerPrefs.GetInt(KEY_ENERGY, MaxEnergy);
		if(energy >= MaxEnergy)
		{
			return energy;
		}
		DateTime start = getRefillStart();
		int gained = (int)((DateTime.Now - start).TotalSeconds / RefillSeconds);
		if(gained > 0)
		{
			energy = Math.Min(MaxEnergy, energy + gained);
			PlayerPrefs.SetInt(KEY_ENERGY, energy);
			setRefillStart(start.AddSeconds(gained * RefillSeconds));
		}
		return energy;
	}

	static DateTime getRefillStart()
	{
		return new DateTime(long.Parse(PlayerPrefs.GetString(KEY_REFILL_START, DateTime.Now.Ticks.ToString())));
	}

	static void setRefillStart(DateTime time)
	{
		PlayerPrefs.SetString(KEY_REFILL_START, time.Ticks.ToString());
	}
}
