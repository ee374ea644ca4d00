/*
 * Keeps a rollback copy of every gun's upgrade stats in PlayerPrefs, stored under the live names
 * with the backUp prefix, along with running cash and gold totals and a pending flag. LoadBackup
 * copies the live PreferenceManager values into the copy, raises the flag and zeroes the totals.
 * itemUpgraded adds each upgrade's amounts to the totals. Reset writes the copy back over the live
 * stats, adds the totals to the player's coins and cash, and clears both the flag and the totals.
 */
using UnityEngine;

public class ItemUpgradeManager {

	/// <summary>
	/// Pending-flag key: set while an upgrade backup is waiting to be kept or restored.
	/// </summary>
	public static string KEY_IS_UPGRADE_PENDING = "IsUpgradePending";
	/// <summary>
	/// Reset adds the value under Key_cashDelta to the player's cash and the value under
	/// Key_goldDelta to the coins.
	/// </summary>
	public static string Key_cashDelta = "CashDelta";
	public static string Key_goldDelta = "GoldDelta";

	/// <summary>
	/// Prefix for every backup key: gun 3's damage is stored under bkpAirGunDamage3.
	/// </summary>
	public static string backUp = "bkp";
	/// <summary>
	/// Covers every gun of the STATCONSTANTS tables.
	/// </summary>
	public static int itemsListLength = STATCONSTANTS.GunMinDamage.Length;

	public static void itemUpgraded(int pCashDelta , int pGoldDelta)
	{
		// Read-modify-write of the stored totals. If callers pass the amounts spent, a 200-cash
		// upgrade after LoadBackup leaves CashDelta at 200, and Reset refunds those 200.
		setCashDelta (getCashDelta()+pCashDelta);
		setGoldDelta (getGoldDelta() + pGoldDelta);
	}

	public static void LoadBackup()
	{
		// A second call while a copy is pending changes nothing, so the first snapshot and the
		// totals gathered since then survive.
		if(!getIsUpgradePending())	//When no upgrade is pending
		{
			loadBackupOfItemUpgradeValues();
			setIsUpgradePending(1);
			setCashDelta(0);
			setGoldDelta(0);
		}

	}

	public static void Reset()
	{
		// Reset does not check the pending flag: with no snapshot taken, the getters fall back to
		// the STATCONSTANTS minimums and level 0, and those values are written to the live stats.
		resetUpgradeItemsValues();
		setIsUpgradePending(0);
		// Totals are added and then zeroed, so a second Reset restores the same stats but refunds
		// nothing.
		PreferenceManager.setPlayerCoins (PreferenceManager.getPlayerCoins() + getGoldDelta()) ;
		PreferenceManager.setPlayerCash (PreferenceManager.getPlayerCash () + getCashDelta()) ;
		setCashDelta(0);
		setGoldDelta(0);
	}


	public static void loadBackupOfItemUpgradeValues()
	{
		
		// Copies live values to the backup, the reverse of resetUpgradeItemsValues; each gun has
		// four stats, each with a value and a level.
		for(int i=0 ; i<itemsListLength ; i++)
		{
			setAirGunDamage(i,PreferenceManager.getAirGunDamage(i));
			setAirGunDamageLevel(i,PreferenceManager.getAirGunDamageLevel(i));
			
			setAirGunZoom(i,PreferenceManager.getAirGunZoom(i));
			setAirGunZoomLevel(i,PreferenceManager.getAirGunZoomLevel(i));
			
			setAirGunCapacity(i,PreferenceManager.getAirGunCapacity(i));
			setAirGunCapacityLevel(i,PreferenceManager.getAirGunCapacityLevel(i));
			
			setAirGunStability(i,PreferenceManager.getAirGunStability(i));
			setAirGunStabilityLevel(i,PreferenceManager.getAirGunStabilityLevel(i));			
		}
	}

	public static void resetUpgradeItemsValues()
	{
		for(int i=0 ; i<itemsListLength ; i++)
		{
			PreferenceManager.setAirGunDamage(i,getAirGunDamage(i));
			PreferenceManager.setAirGunDamageLevel(i,getAirGunDamageLevel(i));
			
			PreferenceManager.setAirGunZoom(i,getAirGunZoom(i));
			PreferenceManager.setAirGunZoomLevel(i,getAirGunZoomLevel(i));
			
			PreferenceManager.setAirGunCapacity(i,getAirGunCapacity(i));
			PreferenceManager.setAirGunCapacityLevel(i,getAirGunCapacityLevel(i));
			
			PreferenceManager.setAirGunStability(i,getAirGunStability(i));
			PreferenceManager.setAirGunStabilityLevel(i,getAirGunStabilityLevel(i));
		}
	}

	public static void clearBackupData()
	{
		// Writes zeros instead of deleting keys, so afterwards the getters return 0 and not the
		// STATCONSTANTS defaults; the flag and the totals are left as they are.
		for(int i = 0 ; i < itemsListLength ; i ++)
		{
			setAirGunDamage(i,0f);
			setAirGunDamageLevel(i,0);
			
			setAirGunZoom(i,0f);
			setAirGunZoomLevel(i,0);
			
			setAirGunCapacity(i,0f);
			setAirGunCapacityLevel(i,0);
			
			setAirGunStability(i,0f);
			setAirGunStabilityLevel(i,0);
		}
	}

	public static int getAirGunZoomLevel(int index)
	{
		
		return PlayerPrefs.GetInt(backUp+"AirGunZoomLevel"+index.ToString(),0);
	}
	
	public static float getAirGunZoom(int index)
	{
		// Backup stats without a stored value default to the gun's minimum from STATCONSTANTS:
		// zoom from GunMinBarrel, capacity from GunMinEngine, stability from GunMinArmor and
		// damage from GunMinDamage; levels default to 0.
		return PlayerPrefs.GetFloat(backUp+"AirGunZoom"+index.ToString(),STATCONSTANTS.GunMinBarrel[index]);
	}
	
	public static int getAirGunCapacityLevel(int index)
	{
		return PlayerPrefs.GetInt(backUp+"AirGunCapacityLevel"+index.ToString(),0);
	}

	public static float getAirGunCapacity(int index)
	{
		return PlayerPrefs.GetFloat(backUp+"AirGunCapacity"+index.ToString(),STATCONSTANTS.GunMinEngine[index]);
	}
	
	public static float getAirGunStability(int index)
	{
		
		return PlayerPrefs.GetFloat(backUp+"AirGunStability"+index.ToString(),STATCONSTANTS.GunMinArmor[index]);
	}
	
	public static int getAirGunStabilityLevel(int index)
	{
		return PlayerPrefs.GetInt(backUp+"AirGunStabilityLevel"+index.ToString(),0);
	}
	
	public static float getAirGunDamage(int index)
	{
		return PlayerPrefs.GetFloat(backUp+"AirGunDamage"+index.ToString(),STATCONSTANTS.GunMinDamage[index]);
		
	}
	public static int getAirGunDamageLevel(int index)
	{
		return PlayerPrefs.GetInt(backUp+"AirGunDamageLevel"+index.ToString(),0);
	}
	
	public static void setAirGunDamageLevel(int index,int pLevel)
	{
		
		PlayerPrefs.SetInt(backUp+"AirGunDamageLevel"+index.ToString(),pLevel);
	}
	
	public static void setAirGunDamage(int index , float pDamage)
	{
		
		PlayerPrefs.SetFloat(backUp+"AirGunDamage"+index.ToString(),pDamage);
	}
	
	public static void setAirGunStabilityLevel(int index,int pLevel)
	{
		
		PlayerPrefs.SetInt(backUp+"AirGunStabilityLevel"+index.ToString(),pLevel);
	}
	
	public static void setAirGunStability(int index , float pStability)
	{
		
		PlayerPrefs.SetFloat(backUp+"AirGunStability"+index.ToString(),pStability);
	}


	public static void setAirGunZoomLevel(int index,int pLevel)
	{
		
		PlayerPrefs.SetInt(backUp+"AirGunZoomLevel"+index.ToString(),pLevel);
	}
	
	public static void setAirGunZoom(int index , float pZoom)
	{
		
		PlayerPrefs.SetFloat(backUp+"AirGunZoom"+index.ToString(),pZoom);
	}


	public static void setAirGunCapacityLevel(int index,int pLevel)
	{
		
		PlayerPrefs.SetInt(backUp+"AirGunCapacityLevel"+index.ToString(),pLevel);
	}
	
	public static void setAirGunCapacity(int index , float pCapacity)
	{
		
		PlayerPrefs.SetFloat(backUp+"AirGunCapacity"+index.ToString(),pCapacity);
	}



	public static void setIsUpgradePending(int value)
	{

			PlayerPrefs.SetInt(KEY_IS_UPGRADE_PENDING,value);
		}
		
	public static bool getIsUpgradePending()
	{
		// Only a stored 1 counts as pending; 0, a missing key or any other value reads as false.
		return PlayerPrefs.GetInt(KEY_IS_UPGRADE_PENDING,0) == 1;
	}

	public static void setCashDelta(int value)
	{
		
		PlayerPrefs.SetInt(Key_cashDelta,value);
	}
	
	public static int getCashDelta()
	{
		return PlayerPrefs.GetInt(Key_cashDelta,0);
	}

	public static void setGoldDelta(int value)
	{
		
		PlayerPrefs.SetInt(Key_goldDelta,value);
	}
	
	public static int getGoldDelta()
	{
		return PlayerPrefs.GetInt(Key_goldDelta,0);
	}



}
