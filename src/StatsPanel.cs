using UnityEngine;

/// <summary>
/// Stat bars of a gun: each filler's x scale is where the stat stands between its min and max.
/// Fillers and highlights are ordered damage, stability, zoom, clip size.
/// </summary>
public class StatsPanel : MonoBehaviour {

	public Transform[] fillers;
	public GameObject[] highlights;

	public void updateFillerScales(int gunIndex)
	{
		setFiller(0, PreferenceManager.getAirGunDamage(gunIndex), STATCONSTANTS.GunMinDamage[gunIndex], STATCONSTANTS.GunMaxDamage[gunIndex]);
		setFiller(1, PreferenceManager.getAirGunStability(gunIndex), STATCONSTANTS.GunMinArmor[gunIndex], STATCONSTANTS.GunMaxArmor[gunIndex]);
		setFiller(2, PreferenceManager.getAirGunZoom(gunIndex), STATCONSTANTS.GunMinBarrel[gunIndex], STATCONSTANTS.GunMaxBarrel[gunIndex]);
		setFiller(3, PreferenceManager.getAirGunCapacity(gunIndex), STATCONSTANTS.GunMinEngine[gunIndex], STATCONSTANTS.GunMaxEngine[gunIndex]);
	}

	void setFiller(int i, float value, float min, float max)
	{
		fillers[i].localScale = new Vector3((value - min) / (max - min), 1f, 1f);
	}

	public void upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES upgrade)
	{
		for(int i = 0; i < highlights.Length; i++)
			highlights[i].SetActive(i == (int)upgrade);
	}
}
