/*
 * Each getter returns the entry at the given level from one of eight eleven-entry arrays. There is
 * no clamping, so a level below 0 or above 10 throws IndexOutOfRangeException.
 */
using UnityEngine;

/// <summary>
/// One gun's upgrade costs by stat level (0 to 10), in cash and in gold. The store charges cash up
/// to level 5 and gold above it.
/// </summary>
[System.Serializable]
public class UpgradePrices {

	/// <summary>
	/// As public fields of a Serializable class, these arrays can be replaced by values serialized
	/// in Unity's inspector, so the initializers are only defaults.
	/// </summary>
	public int[] damageCost = {250, 400, 600, 850, 1150, 1500, 1900, 2400, 3000, 3700, 4500};
	public int[] damageCostGold = {5, 8, 12, 16, 20, 25, 30, 40, 50, 60, 75};
	public int[] stabilityCost = {200, 320, 480, 680, 920, 1200, 1520, 1920, 2400, 2960, 3600};
	public int[] stabilityCostGold = {4, 6, 9, 12, 16, 20, 25, 32, 40, 48, 60};
	public int[] zoomCost = {150, 250, 380, 540, 730, 950, 1200, 1500, 1850, 2250, 2700};
	public int[] zoomCostGold = {3, 5, 8, 11, 14, 18, 22, 28, 35, 42, 50};
	public int[] clipSizeCost = {180, 290, 430, 610, 830, 1080, 1370, 1720, 2140, 2630, 3200};
	public int[] clipSizeCostGold = {4, 6, 9, 12, 15, 19, 24, 30, 38, 46, 55};

	/// <summary>
	/// Example: GetDamageCost(3) gives 850 cash and GetDamageCostGold(3) gives 16 gold.
	/// </summary>
	public int GetDamageCost(int level)
	{
		return damageCost[level];
	}

	public int GetDamageCostGold(int level)
	{
		return damageCostGold[level];
	}

	public int GetStabilityCost(int level)
	{
		return stabilityCost[level];
	}

	public int GetStabilityCostGold(int level)
	{
		return stabilityCostGold[level];
	}

	public int GetZoomCost(int level)
	{
		return zoomCost[level];
	}

	public int GetZoomCostGold(int level)
	{
		return zoomCostGold[level];
	}

	public int GetClipSizeCost(int level)
	{
		return clipSizeCost[level];
	}

	public int GetClipSizeCostGold(int level)
	{
		return clipSizeCostGold[level];
	}
}
