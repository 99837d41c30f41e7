/*
 * Wraps an IAP plugin behind one scene object. Awake records the instance and initialises the
 * plugin with the key, and purchase forwards to the consumable or non-consumable call.
 * LoadProducts either reports cached product data at once or requests it while a timer runs. The
 * product result and the timeout both report through the one static callback held in
 * onProductsRetreave, so only the latest LoadProducts caller is notified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AndroidBillingManager : MonoBehaviour
{
    /// <summary>
    /// Defaults are the Android reserved test IDs; they are sent together with iOSProducts when
    /// product data is requested.
    /// </summary>
    public string[] products = new string[]
    {
        "android.test.purchased",
        "android.test.canceled",
        "android.test.refunded",
        "android.test.item_unavailable"
    };
    public string[] iOSProducts;
    public string base64Key;
    public IAPProduct[] productsData;
    static AndroidBillingManager instance;

    Dictionary<string, string> prices = new Dictionary<string, string>();

    static Timer timeOut;
    static bool isInited = false;
    static Action<bool> onProductsRetreave = a=>{};
    static float timeout = 3;

    /// <summary>
    /// Finds cached product data by SKU; it returns null when nothing is cached or no product
    /// matches.
    /// </summary>
    public IAPProduct this[string sku]
    {
        get
        {
            if(productsData != null)
                return productsData.FirstOrDefault(e => e.productId == sku);

            return null;
        }
    }

    void Awake()
    {
        instance = this;
        if(isInited)
            return;

        Init(base64Key, products);
    }

    static void Init(string key, string[] products)
    {
        // Init IAP manager
        IAP.init(key);
    }

    public static void purchase(string SKU, bool consumable, Action<bool, string> callback)
    {
        if (consumable)
        {
            IAP.purchaseConsumableProduct(SKU, callback);
        }
        else
        {
            IAP.purchaseNonconsumableProduct(SKU, callback);
        }
    }

    public static void LoadProducts(Action<bool> callback)
    {
        // instance is set only in Awake, so a call made before any instance has woken does nothing
        // and never invokes the callback.
        if(instance == null)
            return;

        // When products are already cached, success is reported at once without a request.
        if(instance.productsData != null && instance.productsData.Length > 0)
            callback(true);
        else
        {
            // With timeout at 3, failure is reported if the request has not answered within three
            // seconds.
            timeOut = Timer.Create(timeout, false);
            timeOut.onTimeUp += TimeOutOnOnTimeUp;
            IAP.requestProductData(instance.iOSProducts, instance.products, OnProductsRetreaved);
            onProductsRetreave = callback;
        }
    }

    /// <summary>
    /// The pending callback gets false and is then cleared, so this path cannot call it a second
    /// time.
    /// </summary>
    static void TimeOutOnOnTimeUp(Timer timer)
    {
        if(timer)
            timer.Remove();
        
        if(onProductsRetreave != null)
            onProductsRetreave(false);        
        
        onProductsRetreave = null;
    }

    /// <summary>
    /// Caches the list as an array when it is non-null; the callback's success flag is simply
    /// whether a list arrived.
    /// </summary>
    public static void OnProductsRetreaved(List<IAPProduct> products)
    {
        Debug.Log("Products: " + (products != null));
        if(products != null)
            instance.productsData = products.ToArray();

        if(onProductsRetreave != null)
            onProductsRetreave(products != null);
    }
} 
