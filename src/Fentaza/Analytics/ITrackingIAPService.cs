using System;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Analytics service that validates purchases with its tracker.
	/// </summary>
	public interface ITrackingIAPService
	{
		void ValidateIAP(
			string productIdentifier,
			string transactionId,
			decimal price,
			string priceString,
			string currency,
			string receipt,
			string signature,
			Action<bool, string> callback);
	}
}
