/*
 * Declares what an analytics backend accepts: named custom events with data, and purchases with
 * price, currency, transaction and signature.
 */
using System.Collections.Generic;

namespace Fentaza.Analytics
{
	public interface IAnalyticsService
	{
		void SendCustomEvent(
			string customEventName,
			Dictionary<string, object> eventData);

		void SendIAPEvent(
			string storeName,
			string productId,
			decimal price,
			string currency,
			string transactionId,
			string signature,
			bool isValidated = true);
	}
}
