// Stand-in for the Android in-app billing plug-in, which can't be had here: a store that lists no
// product and answers every purchase unpaid, so nothing is ever owned. Only a test's own call may list
// a product (AddProduct) or add an owned purchase (inventory.purchases).
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class AndroidInventory
{
	public readonly List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
	private readonly Dictionary<string, string> _prices = new Dictionary<string, string>();

	public void AddProduct(string sku, string price)
	{
		_prices[sku] = price;
	}

	/// <summary>
	/// The price of a product that the store listed, else null.
	/// </summary>
	public string GetProductPrice(string sku)
	{
		return _prices.ContainsKey(sku) ? _prices[sku] : null;
	}
}

public class AndroidInAppPurchaseManager
{
	public static readonly AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();

	public readonly AndroidInventory inventory = new AndroidInventory();

	public void purchase(string sku)
	{
		Debug.LogWarning("billing: the purchase of " + sku + " is not paid");
	}
}

public static class GameBillingManagerExample
{
	public static void init()
	{
		Debug.Log("billing: connected to the stand-in store");
	}
}
