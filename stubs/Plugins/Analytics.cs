// Stand-in for Unity's analytics service (not rebuilt): each event is logged with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Only logs; Unity's Analytics.CustomEvent sends the event and returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics: Custom event " + customEventName + " {" +
                string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(pair => pair.Key + ": " + pair.Value)) + "}");
        }

        public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Debug.Log("Analytics: Transaction " + productId + " " + amount + " " + currency + " " + receiptPurchaseData);
        }
    }
}
