// Stand-in for Prime31's IAP Combo (Google Play billing): product data for the game's skus, and purchases that are never paid unless a test pays.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IAPProduct
{
    public string productId;
    public string title;
    public string price;
    public string currencyCode;
    public string priceMicro;
}

// Answers reach the game on the next frame, as the store's do.
public static class IAP
{
    static bool payNext;
    static int transactions;

    // Called by tests only (the game never calls it): the next purchase is paid.
    public static void PayNextPurchase()
    {
        payNext = true;
    }

    // Each game's billing starts unpaid, whatever a test asked before it.
    public static void init(string androidPublicKey)
    {
        payNext = false;
        Debug.Log("IAP: billing service connected");
    }

    // Every sku the game lists is on sale at one price tier, titled by the sku's last part.
    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        List<IAPProduct> products = androidSkus.Select(sku => new IAPProduct { productId = sku, title = sku.Substring(sku.LastIndexOf('.') + 1), price = "$0.99", currencyCode = "USD", priceMicro = "990000" }).ToList();
        Engine.Post(() => completionHandler(products));
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    // Paid: "transactionId:timestamp"; otherwise the error text.
    static void Purchase(string productId, Action<bool, string> completionHandler)
    {
        bool paid = payNext;
        payNext = false;
        string answer = paid ? "GPA.0000-0000-0000-" + (++transactions).ToString("D5") + ":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() : "Billing unavailable: " + productId + " was not paid (response: 3)";
        Engine.Post(() => completionHandler(paid, answer));
    }
}
