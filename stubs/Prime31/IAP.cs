// Stand-in for Prime31's IAP Combo billing plugin (Prime31): there is no store here, so every purchase answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public class IAPProduct
    {
        public string productId;
        public string title;
        public string price;

        public override string ToString() { return "IAPProduct: " + productId + ", " + title + ", price \"" + price + "\""; }
    }

    public static class IAP
    {
        static string publicKey;
        static bool paidOnce;

        public static void init(string androidPublicKey) { publicKey = androidPublicKey; }

        // The store would fill in titles and prices; here the SKU is its own title and no price is known.
        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            var list = new List<IAPProduct>();
            if (publicKey != null)
                foreach (var sku in (androidSkus ?? iosProductIdentifiers ?? new string[0]).Where(s => !string.IsNullOrEmpty(s)).Distinct())
                    list.Add(new IAPProduct { productId = sku, title = sku, price = "" });
            completionHandler?.Invoke(list);
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            bool paid = paidOnce;
            paidOnce = false;
            if (paid) completionHandler?.Invoke(true, null);
            else completionHandler?.Invoke(false, "no store: " + productId + " was not paid");
        }

        // Only a test may call this: the next purchase answers paid, once.
        public static void AnswerPaidOnceForTest() { paidOnce = true; }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is IEnumerable e && !(obj is string))
            {
                var parts = new List<string>();
                foreach (var o in e) parts.Add(o == null ? "null" : o.ToString());
                UnityEngine.Debug.Log("[" + string.Join(", ", parts) + "]");
            }
            else UnityEngine.Debug.Log(obj == null ? "null" : obj.ToString());
        }
    }
}
