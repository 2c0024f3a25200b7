using System;

namespace Fentaza.Auth
{
	public interface IAuthService
	{
		/// <summary>
		/// Called when a login ends: success, and the user id or the error.
		/// </summary>
		Action<bool, string> OnLogin { get; set; }

		void Login();
		void Logout();
	}
}
