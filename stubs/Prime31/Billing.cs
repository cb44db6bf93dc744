// Stand-in for the store plugin's billing (GoogleIAB, GoogleIABManager): no store is reached. It answers
// unpaid: a purchase fails unless a test's own call has made it pay. It knows no products, so the
// shop's price tags keep their placeholder. Its events arrive on a later frame, never inside the call
// that causes them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
    public string price;
}

// queryInventoryFailedEvent and purchaseCompleteAwaitingVerificationEvent are only declared, for the game's
// handlers: nothing here raises them.
#pragma warning disable CS0067
public class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void billingSupported(bool supported)
    {
        if (supported) Engine.Post(() => billingSupportedEvent?.Invoke());
        else Engine.Post(() => billingNotSupportedEvent?.Invoke("billing is not supported"));
    }

    internal static void inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Engine.Post(() => queryInventorySucceededEvent?.Invoke(purchases, skus));
    }

    internal static void purchased(GooglePurchase purchase)
    {
        if (purchase != null) Engine.Post(() => purchaseSucceededEvent?.Invoke(purchase));
        else Engine.Post(() => purchaseFailedEvent?.Invoke("payment declined"));
    }

    internal static void consumed(GooglePurchase purchase)
    {
        if (purchase != null) Engine.Post(() => consumePurchaseSucceededEvent?.Invoke(purchase));
        else Engine.Post(() => consumePurchaseFailedEvent?.Invoke("nothing to consume"));
    }
}

public class GoogleIAB
{
    static bool supported = true;
    static bool pays;
    static readonly List<GooglePurchase> held = new List<GooglePurchase>();

    // For tests only: no start, setting or scene calls these.
    public static void setPaysForTests(bool doPay) { pays = doPay; }
    public static void setBillingSupportedForTests(bool isSupported) { supported = isSupported; }

    public static void init(string publicKey)
    {
        GoogleIABManager.billingSupported(supported);
    }

    // Answers with the purchases it holds, and no products.
    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.inventory(new List<GooglePurchase>(held), new List<GoogleSkuInfo>());
    }

    public static void purchaseProduct(string sku)
    {
        GooglePurchase purchase = null;
        if (pays)
        {
            purchase = new GooglePurchase { productId = sku };
            held.Add(purchase);
        }
        GoogleIABManager.purchased(purchase);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase = held.Find(p => p.productId == sku);
        held.Remove(purchase);
        GoogleIABManager.consumed(purchase);
    }
}
