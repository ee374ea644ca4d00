// Stand-in for the app store's billing service. Every purchase answers unpaid (cancelled) on
// the next frame and a restore finds nothing; only a test's own call to SetPaidForTests makes it
// answer paid. No store is reached and it knows no prices.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
	static bool answerPaid;
	static List<string> owned = new List<string>();

	/// <summary>For tests only: the store answers paid (true) or unpaid (false).</summary>
	public static void SetPaidForTests(bool paid)
	{
		answerPaid = paid;
		owned.Clear();
	}

	public static void Connect(Action<Dictionary<string, string>> onPrices)
	{
		Debug.Log("[Store] connect");
		onPrices(new Dictionary<string, string>());
	}

	public static void Purchase(string productId, Action<string, bool> onResult)
	{
		Debug.Log("[Store] purchase " + productId);
		bool paid = answerPaid;
		if(paid)
			owned.Add(productId);
		Host.Schedule(0f, null, () => {
			Debug.Log("[Store] " + productId + (paid ? " paid" : " cancelled"));
			onResult(productId, paid);
		});
	}

	public static void Restore(Action<List<string>> onRestored)
	{
		Debug.Log("[Store] restore");
		List<string> found = new List<string>(owned);
		Host.Schedule(0f, null, () => onRestored(found));
	}
}
