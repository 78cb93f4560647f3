/*
 * Sells level packs 2 to 4 and an all-levels bundle through Fibrum billing. Each product has a
 * plain SKU and a "_dis" SKU, and buying or looking up a price picks the "_dis" one when FibrumAPI
 * reports a full profile. Purchase results come in through
 * AndroidInAppPurchaseManager.ActionProductPurchased to ProcessPurchase, which saves the bought
 * status and tells PurchaseMenuManager. Ownership checks accept either SKU, so a pack bought in
 * either profile state counts as owned.
 */
using UnityEngine;
using System;
using Assets.FibrumAPI.Scripts;

public class IAPManagerFibrum : MonoBehaviour
{
    /// <summary>
    /// Set in every Awake with no check, so the object awakened last becomes the instance.
    /// </summary>
    public static IAPManagerFibrum Instance { get; set; }
    /// <summary>
    /// The per-pack price lookup rebuilds these SKUs as "level" + packID, with "_dis" appended for
    /// a full profile, so they must keep that pattern.
    /// </summary>
    public static string LEVEL2 = "level2";
    public static string LEVEL3 = "level3";
    public static string LEVEL4 = "level4";

    public static string ALL_LEVELS = "all_levels";

    public static string LEVEL2_DIS = "level2_dis";
    public static string LEVEL3_DIS = "level3_dis";
    public static string LEVEL4_DIS = "level4_dis";

    public static string ALL_LEVELS_DIS = "all_levels_dis";

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        // ProcessPurchase receives purchase results only after this subscription has been made.
        AndroidInAppPurchaseManager.ActionProductPurchased += ProcessPurchase;
    }

    public void BuyLevel2()
    {
        // FullProfile selects the "_dis" SKU. The same rule is used by every Buy method and by
        // both price lookups.
        if (!FibrumAPI.Instance.FullProfile)
        {
            FibrumAPIBilling.Instance.PurchaseSelected(LEVEL2);
        }
        else
        {
            FibrumAPIBilling.Instance.PurchaseSelected(LEVEL2_DIS);
        }
    }

    public void BuyLevel3()
    {
        if (!FibrumAPI.Instance.FullProfile)
        {
            FibrumAPIBilling.Instance.PurchaseSelected(LEVEL3);
        }
        else
        {
            FibrumAPIBilling.Instance.PurchaseSelected(LEVEL3_DIS);
        }
    }

    public void BuyLevel4()
    {
        if (!FibrumAPI.Instance.FullProfile)
        {
            FibrumAPIBilling.Instance.PurchaseSelected(LEVEL4);
        }
        else
        {
            FibrumAPIBilling.Instance.PurchaseSelected(LEVEL4_DIS);
        }
    }

    public void BuyAllLevels()
    {
        if (!FibrumAPI.Instance.FullProfile)
        {
            FibrumAPIBilling.Instance.PurchaseSelected(ALL_LEVELS);
        }
        else
        {
            FibrumAPIBilling.Instance.PurchaseSelected(ALL_LEVELS_DIS);
        }
    }

    public bool getPurchaseStatus(int packID)
    {
        // The bundle, under either SKU, counts as owning any pack id, including ids the switch
        // does not list. For example, packID 7 returns true when the bundle is owned and false
        // otherwise.
        if (FibrumAPI.Instance.GetInAppProductStatus(ALL_LEVELS) || FibrumAPI.Instance.GetInAppProductStatus(ALL_LEVELS_DIS))
        {
            return true;
        } 

        switch (packID) 
        {
            case 2:
            {
                return FibrumAPI.Instance.GetInAppProductStatus(LEVEL2) || FibrumAPI.Instance.GetInAppProductStatus(LEVEL2_DIS);
            } 
            case 3:
            {
                return FibrumAPI.Instance.GetInAppProductStatus(LEVEL3) || FibrumAPI.Instance.GetInAppProductStatus(LEVEL3_DIS);
            }
            case 4:
            {
                return FibrumAPI.Instance.GetInAppProductStatus(LEVEL4) || FibrumAPI.Instance.GetInAppProductStatus(LEVEL4_DIS);
            }
            default:
            {
                return false;
            }
        }
    }


    /// <summary>
    /// Each "_dis" SKU, bought with a full profile, is handled as its plain SKU: the saved bought
    /// status is set and the purchase menu closes.
    /// </summary>
    public void ProcessPurchase(BillingResult result)
    {
        print("ProcessPurchase Start");
        // A failed result logs its SKU. A successful result with an SKU not listed below matches
        // no branch and does nothing.
        if (result.isSuccess)
        {
            if (string.Equals(result.purchase.SKU, LEVEL2, StringComparison.Ordinal)
                || string.Equals(result.purchase.SKU, LEVEL2_DIS, StringComparison.Ordinal))
            {
                SaveManager.SetLevelBoughtStatus(2, true);
                PurchaseMenuManager.Instance.Bought();
            }
            else if (string.Equals(result.purchase.SKU, LEVEL3, StringComparison.Ordinal)
                || string.Equals(result.purchase.SKU, LEVEL3_DIS, StringComparison.Ordinal))
            {
                SaveManager.SetLevelBoughtStatus(3, true);
                PurchaseMenuManager.Instance.Bought();
            }
            else if (string.Equals(result.purchase.SKU, LEVEL4, StringComparison.Ordinal)
                || string.Equals(result.purchase.SKU, LEVEL4_DIS, StringComparison.Ordinal))
            {
                SaveManager.SetLevelBoughtStatus(4, true);
                PurchaseMenuManager.Instance.Bought();
            }
            else if (string.Equals(result.purchase.SKU, ALL_LEVELS, StringComparison.Ordinal)
                || string.Equals(result.purchase.SKU, ALL_LEVELS_DIS, StringComparison.Ordinal))
            {
                // The bundle marks packs 2, 3 and 4 as bought and calls Bought once.
                SaveManager.SetLevelBoughtStatus(2, true);
                SaveManager.SetLevelBoughtStatus(3, true);
                SaveManager.SetLevelBoughtStatus(4, true);
                PurchaseMenuManager.Instance.Bought();
            }
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", result.purchase.SKU));
        }
    }

    public string GetThisLevelLockalizedPrice(int packID)
    {
        Debug.Log("start GetThisLevelLockalizedPrice");
        // With a full profile, packID 3 matches only "level3_dis"; otherwise it matches only
        // "level3". String.Empty is returned when no inventory product matches.
        if (FibrumAPI.Instance.FullProfile)
        {
            foreach (GoogleProductTemplate t in SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Products)
            {
                if (t.SKU == "level" + packID + "_dis")
                {
                    return t.LocalizedPrice;
                }
            }
        }
        else
        {
            foreach (GoogleProductTemplate t in SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Products)
            {
                if (t.SKU == "level" + packID)
                {
                    Debug.Log("GetAllLevelLockalizedPrice" + t.LocalizedPrice);
                    return t.LocalizedPrice;
                }
            }
        }
        Debug.Log("empty");
        return String.Empty;
    }

    public string GetAllLevelLockalizedPrice()
    {
        Debug.Log("start GetAllLevelLockalizedPrice");
        if (FibrumAPI.Instance.FullProfile)
        {
            foreach (GoogleProductTemplate t in SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Products)
            {
                if (t.SKU == ALL_LEVELS_DIS)
                {
                    return t.LocalizedPrice;
                }
            }
        }
        else
        {
            foreach (GoogleProductTemplate t in SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Products)
            {
                if (t.SKU == ALL_LEVELS)
                {
                    Debug.Log("GetAllLevelLockalizedPrice" + t.LocalizedPrice);
                    return t.LocalizedPrice;
                }
            }
        }
        Debug.Log("empty");
        return String.Empty;
    }

    public string GetLanguage()
    {
        // Returns the currency code of the first inventory product, so it fails when the product
        // list is empty.
        return SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Products[0].PriceCurrencyCode;
    }
}
