using System;
using System.Collections.Generic;

namespace Fentaza.IAP
{
	/// <summary>
	/// Store service behind an IAP module.
	/// </summary>
	public interface IIAPService
	{
		event Action<IAPResult, IAPReceipt> onPurchaseComplete;
		event Action<IAPResult, List<IAPReceipt>> onRestoreComplete;

		void Purchase(string itemId);
		void Restore();
	}
}
