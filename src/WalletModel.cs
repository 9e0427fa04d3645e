/*
 * Keeps the player's coin count in a singleton that is created on first use. The count is loaded
 * from PlayerPrefs and written back there. Each change to NumCoins raises the change event and
 * then saves the new value under the current-coins key.
 */
using UnityEngine;
using NUnit.Framework;


/// <summary>
/// keeps track of the player's coins
/// </summary>
public class WalletModel
{
    public delegate void WalletChangeHandler(int newWallet);
    private event WalletChangeHandler _on_WalletChange;


    private static WalletModel _instance;

    public const string StartingCoinsKey = "StartingCoins";

    public const string CurrentCoinsKey = "WalletCoins";


    private int _numCoins;


    public WalletModel()
    {
        // The assertion fires when the constructor runs after Instance has already stored an
        // object.
        Assert.That(_instance == null, "creating two instances of wallet model");
        // A missing key starts the wallet at 0.
        _numCoins = PlayerPrefs.GetInt(CurrentCoinsKey, 0);
    }


    public void RegisterForChange(WalletChangeHandler delg)
    {
        _on_WalletChange += delg;
    }


    public void UnregisterForChange(WalletChangeHandler delg)
    {
        _on_WalletChange -= delg;
    }


    public static WalletModel Instance
    {
        get
        {
            if(_instance == null)
                _instance = new WalletModel();

            return _instance;
        }
    }


    public int NumCoins
    {
        get
        {
            return _numCoins;
        }

        private set
        {

            _numCoins = value;
            if(_on_WalletChange != null)
            {
                _on_WalletChange(_numCoins);
            }

            // Saving runs after the handlers, on every change.
            PlayerPrefs.SetInt(CurrentCoinsKey, _numCoins);
        }
    }


    public void IncreaseWallet(int coinIncrease)
    {
        NumCoins += coinIncrease;
    }


    public void DecreaseWallet(int coinDecrease)
    {
        Assert.That(coinDecrease > 0, "coinDecrease must be zero or greater");
        // The count is not clamped, so 3 coins minus 5 stores -2.
        NumCoins -= coinDecrease;
    }
}
