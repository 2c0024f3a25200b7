/*
 * Backend built on Unity Analytics: UAnalytics.Init creates a UAnalyticsService and marks itself
 * initialized at once, so events queued by AnalyticsBase go out without waiting.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace Fentaza.Analytics
{
    public class UAnalytics : AnalyticsBase
    {
        public override void Init()
        {
            this._analyticsService = new UAnalyticsService();
            this.IsInitialized = true;
        }
    }

    public class UAnalyticsService : IAnalyticsService
    {
        public void SendCustomEvent(string customEventName, Dictionary<string, object> eventData)
        {
            Debug.Log("UAnalyticsService: Sending custom event " + customEventName);
            // The event data dictionary is passed on as given, including null.
            UnityEngine.Analytics.Analytics.CustomEvent(customEventName, eventData);
        }

        public void SendIAPEvent(
            string storeName, 
            string productId,
            decimal price,
            string currency,
            string transactionId,
            string signature,
            bool isValidated = true)
        {
            Debug.Log("UAnalyticsService: Sending IAP event " + productId);

            // Unvalidated purchases are logged but not reported; transaction id and signature go
            // to the Transaction call unchanged.
            if (isValidated)
            {
                UnityEngine.Analytics.Analytics.Transaction(
                    productId,
                    price,
                    currency,
                    transactionId,
                    signature);
            }
        }
    }
}
