using UnityEngine;

/// <summary>
/// The promoted gun (1-based id) and its discounted price in coins (Constants.discountedWeaponInfo).
/// </summary>
public class DiscountedWeaponInfo {

	public int id;
	public int discountedbuyingAmount;
}
