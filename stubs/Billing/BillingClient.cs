// Stand-in for the app store's in-app billing (Google Play Billing; no store off a device): prints each purchase asked and its answer, always unpaid unless a test's own call set it paid.
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class BillingClient
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        /// <summary>For a test only: the next purchase of the product answers paid.</summary>
        public static void SetPaid(string productId) => paid.Add(productId);

        /// <summary>Asks to buy the product: true when paid.</summary>
        public static bool Purchase(string productId)
        {
            bool isPaid = paid.Remove(productId);
            Debug.Log($"[Billing] purchase {productId}: {(isPaid ? "paid" : "unpaid")}");
            return isPaid;
        }
    }
}
