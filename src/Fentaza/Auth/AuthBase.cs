using System;
using UnityEngine;

namespace Fentaza.Auth
{
    /// <summary>
    /// Abstract class for authentication service.
    /// </summary>
    public abstract class AuthBase : MonoBehaviour
    {
        public bool IsInitialized { get; protected set; }
        public bool IsLoggedIn { get; protected set; }
        public string UserId { get; protected set; }

        /// <summary>
        /// Use <c>OnLogin</c> to indicate what to do when login process is completed.
        /// </summary>
        public Action<bool, string> OnLogin
        {
            get
            {
                // OnLogin reads and writes through _authService, so it must not be used before
                // Init has set it.
                return _authService.OnLogin;
            }
            set
            {
                _authService.OnLogin = value;
            }
        }

        protected IAuthService _authService;

        public abstract void Init();

        /// <summary>
        /// Performs login request with <c>IAuthService</c>.
        /// </summary>
        public virtual void Login()
        {
            // Before Init, Login does nothing, and OnLogin never fires.
            if (IsInitialized)
            {
                _authService.Login();
            }
        }

        public virtual void Logout()
        {
            if (IsInitialized)
            {
                _authService.Logout();
                // Local state is cleared at once, without waiting for the service.
                IsLoggedIn = false;
                UserId = null;
            }
        }
    }
}
