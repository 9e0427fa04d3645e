/*
 * Keeps one instance alive across scenes that wraps AndroidInAppPurchaseManager for price lookup,
 * purchase and ownership checks by SKU.
 */
using UnityEngine;
using System.Reflection;

public class IAPManager : MonoBehaviour 
{
	private static Logger _log;
	private static Logger log
	{
		get
		{ 
			if (_log == null)
				_log = new Logger(MethodInfo.GetCurrentMethod().DeclaringType);

			return _log;
		}
	}

	/// <summary>
	/// The first instance becomes Instance and survives scene loads, while any later one destroys
	/// its own game object. GameBillingManagerExample.init runs after this check on every Awake.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			log.Warn("destroying IAPManager instance because a previous instance already running");
			Destroy(this.gameObject);
		}

		GameBillingManagerExample.init();
	}

	/* billing stuff */
	private static IAPManager _instance;
	public static IAPManager Instance
	{
		get
		{
			Assert.That(_instance != null, "Attempting to access IAPManager.instance before awake");
			return _instance;
		}
	}

	public string GetPrice(string sku)
	{
		return AndroidInAppPurchaseManager.instance.inventory.GetProductPrice (sku);
	}

	public void PurchaseProduct(string sku)
	{
		AndroidInAppPurchaseManager.instance.purchase (sku);
	}

	/// <summary>
	/// Scans every purchase in the inventory and returns true if any has this SKU.
	/// </summary>
	public bool IsPurchased(string sku)
	{
		bool found = false;
		foreach(GooglePurchaseTemplate template in AndroidInAppPurchaseManager.instance.inventory.purchases)
		{
			if(template.SKU == sku)
			{
				found = true;
			}
		}
		return found;
	}
}
