// Stand-in for Unity IAP: the test switches of the billing stand-in (no purchase pays unless a test asks)
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class BillingStandIn
    {
        static bool payNext;
        static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        static List<Action> later = new List<Action>();
        static bool hooked;

        /// <summary>The next InitiatePurchase of a known product ends in ProcessPurchase instead of OnPurchaseFailed.</summary>
        public static void PayNextPurchase()
        {
            Hook();
            payNext = true;
        }

        /// <summary>The localized price the store reports for this product from the next initialisation on.</summary>
        public static void SetPrice(string productId, string localizedPrice)
        {
            Hook();
            prices[productId] = localizedPrice;
        }

        internal static string PriceOf(string productId)
        {
            string price;
            return prices.TryGetValue(productId, out price) ? price : null;
        }

        internal static bool TakePayment()
        {
            bool pay = payNext;
            payNext = false;
            return pay;
        }

        internal static void Later(Action answer)
        {
            Hook();
            later.Add(answer);
        }

        static void Hook()
        {
            if (hooked)
            {
                return;
            }
            hooked = true;
            Engine.FrameStarted += Deliver;
            Engine.Resetting += Clear;
        }

        static void Deliver()
        {
            if (later.Count == 0)
            {
                return;
            }
            List<Action> due = later;
            later = new List<Action>();
            foreach (Action answer in due)
            {
                answer();
            }
        }

        static void Clear()
        {
            payNext = false;
            prices.Clear();
            later = new List<Action>();
            Engine.FrameStarted -= Deliver;
            Engine.Resetting -= Clear;
            hooked = false;
        }
    }
}
