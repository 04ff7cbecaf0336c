// Stands in for the Android in-app billing plug-in (IABAndroid calls, IABAndroidManager events).
// Billing is supported but nothing is ever paid: a purchase ends in purchaseFailedEvent; only a
// test's own RaisePurchaseSucceeded call raises a success.
using System;
using System.Collections;
using UnityEngine;

public static class IABAndroid
{
    public static void init(string publicKey)
    {
        Engine.Log("[billing] init");
        IABAndroidManager.RaiseBillingSupported(true);
    }

    public static void stopBillingService()
    {
        Engine.Log("[billing] stop");
    }

    public static void purchaseProduct(string productId)
    {
        Engine.Log("[billing] purchase " + productId);
        IABAndroidManager.RaisePurchaseFailed(productId, string.Empty);
    }
}

public static class IABAndroidManager
{
#pragma warning disable CS0067 // events the stand-in never raises
    public static event Action<bool> billingSupportedEvent;
    public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
    public static event Action<string, string> purchaseSucceededEvent;
    public static event Action<string, string> purchaseCancelledEvent;
    public static event Action<string, string> confirmationFailedEvent;
    public static event Action<string, string> purchaseRefundedEvent;
    public static event Action<string, string> purchaseFailedEvent;
    public static event Action transactionsRestoredEvent;
    public static event Action<string> transactionRestoreFailedEvent;
#pragma warning restore CS0067

    public static void RaiseBillingSupported(bool isSupported)
    {
        if (billingSupportedEvent != null)
            billingSupportedEvent(isSupported);
    }

    public static void RaisePurchaseFailed(string productId, string payload)
    {
        if (purchaseFailedEvent != null)
            purchaseFailedEvent(productId, payload);
    }

    // Only tests call this: the stand-in itself never reports a paid purchase.
    public static void RaisePurchaseSucceeded(string productId, string payload)
    {
        if (purchaseSucceededEvent != null)
            purchaseSucceededEvent(productId, payload);
    }
}
