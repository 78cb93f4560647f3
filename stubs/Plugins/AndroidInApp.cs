// Stands in for the Android in-app billing plugin: the manager, its inventory and the purchase
// result. Nothing here ever reports a purchase as made.
using System;
using System.Collections.Generic;

public class SA_Singleton<T> where T : new()
{
    public static T Instance = new T();
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static Action<BillingResult> ActionProductPurchased;
    public AndroidInventory Inventory = new AndroidInventory();
}

public class AndroidInventory
{
    /// <summary>
    /// The store's products; empty until the host lists them.
    /// </summary>
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
}

public class GoogleProductTemplate
{
    public string SKU;
    public string LocalizedPrice;
    public string PriceCurrencyCode;
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public bool isSuccess;
    public GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();

    public BillingResult(bool isSuccess, string sku)
    {
        this.isSuccess = isSuccess;
        purchase.SKU = sku;
    }
}
