/*
 * Base component for one analytics backend: a subclass's Init fills _analyticsService and sets
 * IsInitialized, and the Send methods queue each event until that flag is true, then forward it
 * once to the service.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Fentaza.Analytics
{
	public abstract class AnalyticsBase : MonoBehaviour
	{
		public bool IsInitialized { get; protected set; }

		protected IAnalyticsService _analyticsService;

		public abstract void Init();

		public virtual void SendCustomEvent(
			string customEventName,
			Dictionary<string, object> eventData = null)
		{
			// Take(1) ends polling on the first update where IsInitialized holds, so each event is
			// sent once.
			Observable.EveryUpdate()
				.Where(frameCount => IsInitialized)
				.Take(1)
				.Subscribe(frameCount =>
					{
						_analyticsService.SendCustomEvent(customEventName, eventData);
					});
		}

		public virtual void SendIAPEvent(
			string storeName,
			string productId,
			decimal price,
			string currency,
			string transactionId = null,
			string signature = null,
			bool isValidated = true)
		{
			Observable.EveryUpdate()
				.Where(frameCount => IsInitialized)
				.Take(1)
				.Subscribe(frameCount =>
					{
						_analyticsService.SendIAPEvent(
							storeName,
							productId,
							price,
							currency,
							transactionId,
							signature,
							isValidated);
					});
		}
	}
}
