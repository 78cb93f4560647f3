// Stands in for the headset maker's API: the profile, the owned products and the billing, whose
// store answers every purchase unpaid; and the head-tracking camera component.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FibrumAPI.Scripts
{
    public class FibrumAPI
    {
        public static FibrumAPI Instance = new FibrumAPI();

        public bool FullProfile = false;

        /// <summary>
        /// The products the store owns: none, unless a test adds one.
        /// </summary>
        public HashSet<string> ownedProducts = new HashSet<string>();

        public bool GetInAppProductStatus(string sku)
        {
            return ownedProducts.Contains(sku);
        }
    }

    public class FibrumAPIBilling
    {
        public static FibrumAPIBilling Instance = new FibrumAPIBilling();

        public void PurchaseSelected(string sku)
        {
            Debug.Log("Fibrum billing: purchase of " + sku + " not paid");
            AndroidInAppPurchaseManager.ActionProductPurchased?.Invoke(new BillingResult(false, sku));
        }
    }
}

public class VRCamera : Behaviour
{
}
