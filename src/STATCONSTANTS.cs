using UnityEngine;

/// <summary>
/// Per-gun data for the 25 guns, indexed by gun id - 1 (see NewStoreScript.GunIDForGunMoveCounter).
/// Stats run from the Min value (level 0) towards the Max value; for reload time the Min is the
/// faster, fully upgraded time.
/// </summary>
public static class STATCONSTANTS {

	/// <summary>
	/// The four gun stats in the store: damage, stability, zoom and clip size.
	/// </summary>
	public enum TANK_UPGRADES {TURRET, ARMOR, BARREL, ENGINE};

	public static string[] gunNames = {
		"Hunter Rifle", "Marksman", "Long Shot", "Eagle Eye", "Scout Carbine",
		"Ranger", "Tracker", "Warden", "Dragon Bane", "Flame Lance",
		"Storm Caller", "Frost Bolt", "Silent Hawk", "Night Owl", "Ghost Sight",
		"Dead Eye X", "Rapid Fire", "Thunder Burst", "Iron Storm", "Steel Rain",
		"Sky Breaker", "Wyrm Slayer", "Sun Spear", "Void Cannon", "Auto Reaper"};

	/// <summary>
	/// 1 = priced in cash, 2 = priced in gold (coins).
	/// </summary>
	public static int[] gunPurchasePriceType = {
		1, 2, 1, 1, 1,
		1, 1, 2, 2, 2,
		2, 2, 1, 1, 1,
		2, 1, 1, 1, 2,
		2, 2, 2, 2, 1};

	public static int[] gunCashGoldPrice = {
		0, 60, 3000, 4500, 5000,
		6000, 8000, 120, 150, 200,
		260, 320, 10000, 14000, 18000,
		400, 12000, 16000, 22000, 450,
		500, 600, 700, 850, 30000};

	public static float[] GunMinDamage = {
		20f, 25f, 30f, 35f, 28f,
		32f, 36f, 40f, 45f, 50f,
		55f, 60f, 42f, 46f, 50f,
		55f, 38f, 42f, 46f, 50f,
		65f, 70f, 75f, 80f, 60f};

	public static float[] GunMaxDamage = {
		50f, 60f, 70f, 80f, 65f,
		75f, 85f, 95f, 105f, 115f,
		125f, 140f, 100f, 110f, 120f,
		130f, 90f, 100f, 110f, 120f,
		150f, 160f, 175f, 190f, 140f};

	public static float[] GunMinArmor = {
		10f, 12f, 14f, 16f, 12f,
		14f, 16f, 18f, 20f, 22f,
		24f, 26f, 18f, 20f, 22f,
		24f, 15f, 17f, 19f, 21f,
		28f, 30f, 32f, 34f, 25f};

	public static float[] GunMaxArmor = {
		40f, 45f, 50f, 55f, 45f,
		50f, 55f, 60f, 65f, 70f,
		75f, 80f, 60f, 65f, 70f,
		75f, 55f, 60f, 65f, 70f,
		85f, 90f, 95f, 100f, 80f};

	public static float[] GunMinBarrel = {
		2.0f, 2.5f, 3.0f, 3.5f, 2.0f,
		2.2f, 2.4f, 2.6f, 3.0f, 3.2f,
		3.4f, 3.6f, 4.0f, 4.2f, 4.4f,
		4.6f, 2.0f, 2.2f, 2.4f, 2.6f,
		3.8f, 4.0f, 4.2f, 4.4f, 2.8f};

	public static float[] GunMaxBarrel = {
		4.0f, 4.5f, 5.0f, 5.5f, 4.0f,
		4.2f, 4.4f, 4.6f, 5.0f, 5.2f,
		5.4f, 5.6f, 6.5f, 6.8f, 7.1f,
		7.4f, 3.8f, 4.0f, 4.2f, 4.4f,
		6.0f, 6.3f, 6.6f, 7.0f, 4.6f};

	public static float[] GunMinEngine = {
		5f, 5f, 6f, 6f, 8f,
		8f, 9f, 9f, 6f, 6f,
		7f, 7f, 4f, 4f, 5f,
		5f, 20f, 22f, 24f, 26f,
		8f, 8f, 9f, 10f, 30f};

	public static float[] GunMaxEngine = {
		14f, 14f, 15f, 15f, 17f,
		17f, 18f, 18f, 15f, 15f,
		16f, 16f, 10f, 10f, 11f,
		11f, 47f, 49f, 51f, 53f,
		17f, 17f, 18f, 19f, 57f};

	public static float[] GunMinReloadTime = {
		1.0f, 1.0f, 1.1f, 1.1f, 0.8f,
		0.8f, 0.9f, 0.9f, 1.2f, 1.2f,
		1.3f, 1.3f, 1.5f, 1.5f, 1.6f,
		1.6f, 0.5f, 0.5f, 0.6f, 0.6f,
		1.4f, 1.4f, 1.5f, 1.5f, 0.4f};

	public static float[] GunMaxReloadTime = {
		2.5f, 2.5f, 2.6f, 2.6f, 2.0f,
		2.0f, 2.1f, 2.1f, 3.0f, 3.0f,
		3.1f, 3.1f, 3.5f, 3.5f, 3.6f,
		3.6f, 1.5f, 1.5f, 1.6f, 1.6f,
		3.2f, 3.2f, 3.3f, 3.3f, 1.2f};

	public static float[] GunRateBasePrice = {
		100f, 150f, 200f, 250f, 250f,
		300f, 350f, 400f, 450f, 500f,
		550f, 600f, 500f, 550f, 600f,
		650f, 450f, 500f, 550f, 600f,
		700f, 750f, 800f, 850f, 700f};

	/// <summary>
	/// Added to the reload upgrade price per percent of the reload range already removed.
	/// </summary>
	public static float[] GunRatePriceStep = {
		5f, 6f, 8f, 10f, 10f,
		12f, 14f, 16f, 18f, 20f,
		22f, 24f, 20f, 22f, 24f,
		26f, 18f, 20f, 22f, 24f,
		28f, 30f, 32f, 34f, 28f};
}
