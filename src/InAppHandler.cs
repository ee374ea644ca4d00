using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// In-app purchases through the app store. InAppCompleted and InAppCanceled are one-shot: they
/// are cleared after each purchase result, so a handler added for a purchase fires once.
/// </summary>
public class InAppHandler {

	public static event Action<bool> AdStatusRecieved;
	public static event Action<int> CashPurchased;
	public static event Action InAppCompleted;
	public static event Action InAppCanceled;
	public static event Action LevelSkipped;

	public const string PRODUCT_LEVEL_SKIP = "level_skip";
	public const string PRODUCT_REMOVE_ADS = "remove_ads";
	public static string[] cashProducts = {"cash_pack_1", "cash_pack_2", "cash_pack_3", "cash_pack_4", "cash_pack_5", "cash_pack_6", "cash_pack_7"};
	static int[] cashAmounts = {650, 3100, 5500, 7500, 12500, 45000, 45000};
	static bool isInitialized = false;

	/// <summary>
	/// Connects once and keeps the store's prices in Constants.InApp_PriceList.
	/// </summary>
	public static void initialize()
	{
		if(isInitialized)
			return;
		isInitialized = true;
		AppStore.Connect(delegate(Dictionary<string, string> prices) {
			foreach(KeyValuePair<string, string> price in prices)
				Constants.InApp_PriceList[price.Key] = price.Value;
		});
	}

	public static void Purchase_Cash1() { AppStore.Purchase(cashProducts[0], OnPurchaseResult); }
	public static void Purchase_Cash2() { AppStore.Purchase(cashProducts[1], OnPurchaseResult); }
	public static void Purchase_Cash3() { AppStore.Purchase(cashProducts[2], OnPurchaseResult); }
	public static void Purchase_Cash4() { AppStore.Purchase(cashProducts[3], OnPurchaseResult); }
	public static void Purchase_Cash5() { AppStore.Purchase(cashProducts[4], OnPurchaseResult); }
	public static void Purchase_Cash6() { AppStore.Purchase(cashProducts[5], OnPurchaseResult); }
	public static void Purchase_Cash7() { AppStore.Purchase(cashProducts[6], OnPurchaseResult); }

	public static void Purchase_LevelSkip()
	{
		AppStore.Purchase(PRODUCT_LEVEL_SKIP, OnPurchaseResult);
	}

	public static void RestorePurchases()
	{
		AppStore.Restore(delegate(List<string> products) {
			if(products.Contains(PRODUCT_REMOVE_ADS) && AdStatusRecieved != null)
				AdStatusRecieved(true);
		});
	}

	/// <summary>
	/// Paid: credits the cash pack or raises LevelSkipped, then InAppCompleted. Unpaid: InAppCanceled.
	/// </summary>
	static void OnPurchaseResult(string productId, bool paid)
	{
		Action completed = InAppCompleted, canceled = InAppCanceled;
		InAppCompleted = null;
		InAppCanceled = null;
		if(!paid)
		{
			if(canceled != null)
				canceled();
			return;
		}
		int pack = Array.IndexOf(cashProducts, productId);
		if(pack >= 0)
		{
			PreferenceManager.incrementPlayerCash(cashAmounts[pack]);
			if(CashPurchased != null)
				CashPurchased(cashAmounts[pack]);
		}
		else if(productId == PRODUCT_LEVEL_SKIP && LevelSkipped != null)
		{
			LevelSkipped();
		}
		if(completed != null)
			completed();
	}
}
