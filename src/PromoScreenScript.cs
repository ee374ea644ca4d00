using UnityEngine;

/// <summary>
/// Promo offer of a discounted gun.
/// </summary>
public class PromoScreenScript : MonoBehaviour {

	/// <summary>
	/// Buys the discounted gun of Constants.discountedWeaponInfo for its coins.
	/// </summary>
	public void OnBuyPressed_Old()
	{
		DiscountedWeaponInfo info = Constants.discountedWeaponInfo;
		PreferenceManager.decrementPlayerCoins(info.discountedbuyingAmount);
		PreferenceManager.setGunUnlocked(info.id);
		GAManager.LogDesignEvent("Promo:BuyGun" + info.id);
	}
}
