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

        }

        public UniRx.IObservable<AuthResult> LoginStream()
        {
            
            return Observable.Create<AuthResult>(o =>
            {
                return Disposable.Empty;
            });
        }
    }
}
