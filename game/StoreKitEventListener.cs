/*
 * Connects two coin packs to Android in-app billing. Enabling subscribes handlers to the billing
 * manager's events and starts the service with the key; disabling unsubscribes them and stops the
 * service. BuyNow records which pack is being bought in shared Globals flags and starts the
 * purchase. The success handler credits coins only when the matching flag is set. The success,
 * cancel and failure handlers all set transactionCompleted and clear both flags, and they report
 * to the user by sending a numeric code to a show method on this GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreKitEventListener : MonoBehaviour
{

	/// <summary>
	/// Product ids indexed by BuyNow's pidx: index 0 goes with buyingIAP1Btn, and any other valid
	/// index goes with buyingIAP2Btn.
	/// </summary>
	string[] prods = new string[] { "50000coins", "100000coins"};
	string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	/// <summary>
	/// SendMessage calls a method named show on any component of this GameObject; with no receiver,
	/// Unity logs an error by default.
	/// </summary>
	void showMsg(int mesg)
	{
        SendMessage("show", mesg);
	}

	void OnEnable()
	{
		// Listen to all billing events
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.confirmationFailedEvent += confirmationFailedEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
        // Because the handlers are subscribed before init, a billingSupportedEvent raised by init
        // is already handled and can set Globals.canBuy.
        IABAndroid.init(key);
    }
	
	
	void OnDisable()
	{
		// Remove all event handlers
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.confirmationFailedEvent -= confirmationFailedEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
        IABAndroid.stopBillingService();
    }

    /// <summary>
    /// Must be run with StartCoroutine. If canBuy is still false, it re-inits and waits one second,
    /// then continues whether or not support was confirmed. For example, pidx 1 sets buyingIAP2Btn
    /// and purchases 100000coins, while pidx 2 or more does nothing.
    /// </summary>
    public IEnumerator BuyNow(int pidx)
    {
        if (!Globals.canBuy)
        {
            IABAndroid.init(key);
            yield return new WaitForSeconds(1.0f);
        }
        if (pidx < prods.Length)
        {
            Globals.DBG("enter buy now");
            if(pidx == 0)
            {
                Globals.buyingIAP1Btn = true;
            }
            else
            {
                Globals.buyingIAP2Btn = true;
            }
            // Stays false while the purchase is pending and is set back to true only by the
            // success, cancel or failure handler.
            Globals.transactionCompleted = false;
            IABAndroid.purchaseProduct(prods[pidx]);
        }
    }

	void billingSupportedEvent( bool isSupported )
	{
		Debug.Log( "billingSupportedEvent: " + isSupported );
        // This is the only place canBuy is set; BuyNow re-inits while it is false.
        Globals.canBuy = isSupported;
    }

    void purchaseSignatureVerifiedEvent(Hashtable payload)
	{
		string signedData = payload["signedData"].ToString();
		string signature = payload["signature"].ToString();
		Debug.Log( "purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature );
	}

	void purchaseSucceededEvent( string productId, string developerPayload )
	{
		Debug.Log( "purchaseSucceededEvent: " + productId + ", payload: " + developerPayload );
        // A success that arrives with neither flag set, for example after a cancel has already
        // cleared them, is logged and ignored without setting transactionCompleted.
        if (!Globals.buyingIAP1Btn && !Globals.buyingIAP2Btn)
        {
            Debug.Log("Purchase blocked:" + Globals.buyingIAP1Btn + ", " + Globals.buyingIAP2Btn);
            return;
        }
        // Each pack is credited only if its own flag is set. An unknown productId or a mismatched
        // flag credits nothing but still completes the transaction below.
        switch (productId)
        {
            case "50000coins":
                {
                    if (Globals.buyingIAP1Btn)
                    {
                        Globals.iap1++;
                        // Only the purchase count is persisted, under iap1; the money total
                        // changes in Globals alone.
                        PlayerPrefs.SetInt("iap1", Globals.iap1);
                        Globals.money += 50000;
                        showMsg(3);
                    }
                    break;
                }
            case "100000coins":
                {
                    if (Globals.buyingIAP2Btn)
                    {
                        Globals.iap2++;
                        PlayerPrefs.SetInt("iap2", Globals.iap2);
                        Globals.money += 150000;
                        showMsg(3);
                    }
                    break;
                }
        }
        Debug.Log("IAP=(" + Globals.iap1 + "," + Globals.iap2 + ")");
        Globals.transactionCompleted = true;
        Globals.buyingIAP1Btn = false;
        Globals.buyingIAP2Btn = false;
    }

	void purchaseCancelledEvent( string productId, string developerPayload )
	{
        Debug.Log( "purchaseCancelledEvent: " + productId + ", payload: " + developerPayload );
        showMsg(2);
        Globals.transactionCompleted = true;
        Globals.buyingIAP1Btn = false;
        Globals.buyingIAP2Btn = false;
    }

	/// <summary>
	/// Confirmation failures, refunds and restore results are only logged and change no flags or
	/// balances.
	/// </summary>
	void confirmationFailedEvent( string productId, string developerPayload )
	{
		Debug.Log( "confirmationFailedEvent: " + productId + ", payload: " + developerPayload );
	}

	void purchaseRefundedEvent( string productId, string developerPayload )
	{
		Debug.Log( "purchaseRefundedEvent: " + productId + ", payload: " + developerPayload );
	}

	void purchaseFailedEvent( string productId, string developerPayload )
	{
		Debug.Log( "purchaseFailedEvent: " + productId + ", payload: " + developerPayload );
        // Sends code 1 on failure, while cancel sends 2 and success sends 3.
        showMsg(1);
        Globals.transactionCompleted = true;
        Globals.buyingIAP1Btn = false;
        Globals.buyingIAP2Btn = false;
    }

	void transactionsRestoredEvent()
	{
		Debug.Log( "transactionsRestoredEvent" );
	}

	void transactionRestoreFailedEvent( string error )
	{
		Debug.Log( "transactionRestoreFailedEvent: " + error );
	}
}
