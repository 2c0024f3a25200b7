using System;

namespace Fentaza.IAP
{
	/// <summary>
	/// Result of an IAP request.
	/// </summary>
	public class IAPResult
	{
		/// <param name="isCancelled">True for a cancelled or already-done request.</param>
		public IAPResult(
			bool success,
			bool isCancelled = false,
			Exception e = null)
		{
			this.IsSuccess = success;
			this.Error = e;
		}

		public bool IsSuccess { get; }
		public Exception Error { get; }
	}
}
