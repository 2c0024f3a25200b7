/*
 * Singleton that owns the primary authentication component, added and initialized in Awake, and
 * exposes its login state and a login observable.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Fentaza.Auth
{
	public class TTAuth : Singleton<TTAuth>
	{
		AuthBase _primaryAuth;

		public string PrimaryUserId
		{ 
			get
			{
				// Unity's overloaded null check also treats a destroyed component as missing.
				if(!_primaryAuth)
					return null;

				return _primaryAuth.UserId;
			}
		}

		public bool IsPrimaryLoggedIn
		{
			get
			{
				return _primaryAuth.IsLoggedIn;
			}
		}

        void Awake()
        {
            _primaryAuth = gameObject.AddComponent<UAuth>();
            _primaryAuth.Init();
        }

        public UniRx.IObservable<AuthResult> LoginStream()
        {
            
            return Observable.Create<AuthResult>(o =>
            {
                if (_primaryAuth.IsLoggedIn)
                {
                    o.OnNext(new AuthResult(true));
                    o.OnCompleted();
                    return Disposable.Empty;
                }

                // The handler clears itself before emitting, so a later login does not signal this
                // subscriber again; a second subscriber arriving before login finishes replaces
                // it.
                _primaryAuth.OnLogin = (isSuccess, result) =>
                {
                    _primaryAuth.OnLogin = null;
                    o.OnNext(isSuccess ? new AuthResult(true) : new AuthResult(false, new Exception(result)));
                    o.OnCompleted();
                };
                _primaryAuth.Login();
                return Disposable.Empty;
            });
        }
    }
}
