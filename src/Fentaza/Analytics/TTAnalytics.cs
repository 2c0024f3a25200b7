/*
 * Singleton that sends analytics to every backend spawned from analyticsPrefabs. Awake
 * instantiates each prefab, keeps it across scene loads, and calls Init on its AnalyticsBase
 * component. Custom events get the primary user id added and, like IAP events, are passed to each
 * backend in list order. ValidateIAP hands a purchase to the first backend that accepts the
 * tracking-validation call, or reports success itself when none does.
 */
using System;
using System.Collections.Generic;

using UniRx;
using UnityEngine;

using Fentaza.Auth;

namespace Fentaza.Analytics
{
	public class TTAnalytics : Singleton<TTAnalytics>, IAnalyticsService
	{
		#region Prefabs
		public GameObject[] analyticsPrefabs;
		#endregion

		#region Services
		List<AnalyticsBase> _analyticsServices;
		#endregion

		#region Awake
		void Awake()
		{
			_analyticsServices = new List<AnalyticsBase>();

			Debug.Log("TTAnalytics: Instantiating analytics");

			foreach(var analyticsPrefab in analyticsPrefabs)
            {
                var obj = Instantiate(analyticsPrefab);
                DontDestroyOnLoad(obj);

                // Each prefab must carry an AnalyticsBase component; otherwise service is null and
                // the Init call throws.
                var service = obj.GetComponent<AnalyticsBase>();
                _analyticsServices.Add(service);
                service.Init();
            }
		}
		#endregion

		#region SendCustomEvent
		public void SendCustomEvent(
			string customEventName,
			Dictionary<string, object> eventData = null)
		{
            // Starts a login if the primary account is not logged in, without waiting; the user id
            // read below may still be null for this event.
            TTAuth.Instance.LoginStream().Subscribe();

			Debug.Log("TTAnalytics: Sending custom event " + customEventName);

			if(eventData == null)
				eventData = new Dictionary<string, object>();
			// Add writes into the caller's dictionary and throws if it already holds this key.
			eventData.Add("playfabId", TTAuth.Instance.PrimaryUserId);

			foreach(var service in _analyticsServices)
			{
				service.SendCustomEvent(
					customEventName,
					eventData);
			}
		}
		#endregion

		#region SendIAPEvent
		public void SendIAPEvent(
			string storeName,
			string productId,
			decimal price,
			string currency,
			string transactionId = null,
			string signature = null,
			bool isValidated = true)
		{
			Debug.Log("TTAnalytics: Sending IAP event " + productId);

			foreach(var service in _analyticsServices)
			{
				service.SendIAPEvent(
					storeName,
					productId,
					price,
					currency,
					transactionId,
					signature,
					isValidated);
			}
		}
		#endregion

		#region ValidateIAP
		public void ValidateIAP(
			string productIdentifier,
			string transactionId,
			decimal price,
			string priceString,
			string currency,
			string receipt,
			string signature,
			Action<bool, string> callback)
		{
			Debug.Log("TTAnalytics: Validate IAP " + productIdentifier);

			foreach(var service in _analyticsServices)
			{
                try
                {
                    // A backend that does not implement ITrackingIAPService yields null here, the
                    // call throws, and the empty catch moves on to the next backend.
                    var trackingIAPService = service as ITrackingIAPService;
                    trackingIAPService.ValidateIAP(
                        productIdentifier,
                        transactionId,
                        price,
                        priceString,
                        currency,
                        receipt,
                        signature,
                        callback);
                    // Stops after the first backend that accepts the call; only that backend
                    // receives the callback.
                    return;
                }
                catch (Exception)
                {
                }
			}

			// Below code will trigger in case no services satisfy conditions.
			if(callback != null)
				callback(true, String.Empty);
		}
		#endregion
	}
}
