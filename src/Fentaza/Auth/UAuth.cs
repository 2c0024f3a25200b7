/*
 * Signs the player in through Unity's Social.localUser and records the outcome on the auth module.
 * UAuth.Init wires a UAuthService whose answer callback sets IsLoggedIn and UserId, then marks the
 * module initialized. Each Login answer goes first to that callback, then to OnLogin if one is
 * set; Logout only logs and changes no state.
 */
using System;
using UnityEngine;

namespace Fentaza.Auth
{
    public class UAuth : AuthBase
    {
        public override void Init()
        {
            this._authService = new UAuthService((isSuccess, result) =>
            {
                this.IsLoggedIn = isSuccess;
                // On failure the result is the error text, so UserId is set to null instead.
                this.UserId = isSuccess ? result : null;
            });
            this.IsInitialized = true;
        }
    }

    /// <summary>
    /// Signs the player in through the platform's local user.
    /// </summary>
    public class UAuthService : IAuthService
    {
        private readonly Action<bool, string> _onAnswer;

        public UAuthService(Action<bool, string> onAnswer)
        {
            _onAnswer = onAnswer;
        }

        public Action<bool, string> OnLogin { get; set; }

        public void Login()
        {
            Debug.Log("UAuthService: Logging in..");
            Social.localUser.Authenticate((isSuccess, error) =>
            {
                string result = isSuccess ? Social.localUser.id : error;
                _onAnswer(isSuccess, result);

                if (OnLogin != null)
                {
                    OnLogin(isSuccess, result);
                }
            });
        }

        public void Logout()
        {
            Debug.Log("UAuthService: Logged out");
        }
    }
}
