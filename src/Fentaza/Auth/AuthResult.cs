/*
 * Immutable login outcome: a success flag plus an optional exception describing a failure.
 */
using System;

namespace Fentaza.Auth
{
	public class AuthResult
	{
		public AuthResult(
			bool isSuccess, 
			Exception error = null)
		{
			this.IsSuccess = isSuccess;
			this.Error = error;
		}

		public bool IsSuccess { get; }
		public Exception Error { get; }
	}

}
