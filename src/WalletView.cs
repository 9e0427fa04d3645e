/*
 * Mirrors the wallet singleton's coin count in a child label with thousands separators. It binds
 * in Start and keeps its change subscription only while enabled.
 */
using UnityEngine;


public class WalletView : MonoBehaviour
{
    private WalletModel _walletModel;
    private UILabel _coinLabel;
    string walletString = string.Empty;


	void Awake()
    {
        _coinLabel = this.GetComponentInChildren<UILabel>();
        _coinLabel.text = walletString;
	}
	

	void Start()
    {
		// On the first enable OnEnable runs before Start and has no model yet, so the first
		// binding happens here.
		SetWalletModel(WalletModel.Instance);
	}


    private void OnEnable()
    {
        // Disabling drops the handler, so coming back binds again and shows what changed meanwhile.
        if(_walletModel != null)
            SetWalletModel(_walletModel);
    }


    private void OnDisable()
    {
        UnsubscribeEvent();
    }


    private void OnDestroy()
    {
        UnsubscribeEvent();
    }


    private void UnsubscribeEvent()
    {
        // A fresh delegate from the same method and target matches the registered one, so this
        // removes it.
        _walletModel.UnregisterForChange(new WalletModel.WalletChangeHandler(onWalletChange));
    }


    public void SetWalletModel(WalletModel wm)
    {
        _walletModel = wm;
        _walletModel.RegisterForChange(new WalletModel.WalletChangeHandler(onWalletChange));
        // Every bind also repaints the label, so coins gained or spent while disabled show at
        // once.
        setWalletString(wm.NumCoins);
    }


    void onWalletChange(int newWallet)
    {
        setWalletString(newWallet);
    }


    void setWalletString(int newWallet)
    {
        walletString = string.Format("{0:N0}", newWallet);
        _coinLabel.text = walletString;
    }
}
