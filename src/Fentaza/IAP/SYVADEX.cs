/*
 * Gives the game one entry point for in-app purchases. On Awake it instantiates the configured IAP
 * prefab, keeps it alive across scene loads, uses its IAPBase component as the backing service and
 * starts that service's initialization. Catalog and purchase history are read from that service as
 * new arrays. Purchase and restore requests go straight to the service with their callbacks
 * adapted, and the service's purchase event is relayed to this object's OnPurchase. Awake must
 * have run before Purchase or Restore is called, because both use the service field set there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.IAP
{
    public class SYVADEX
    : Singleton<SYVADEX>
    {
        #region Properties

        /// <summary>
        /// IAP module instantiation
        /// </summary>
        public GameObject iapPrefab;

        /// <summary>
        /// Project default IAP module
        /// </summary>
        public string DefaultModuleName { get; private set; }

        /// <summary>
        /// Set once in Awake from the instantiated prefab. Until then it is null, and both
        /// read-only properties below return null.
        /// </summary>
        private IAPBase _iapService;

        /// <summary>
        /// List of products from app store
        /// </summary>
        public IAPPrice[] Catalog
        {
            get
            {
                if (_iapService == null || _iapService.Catalog == null)
                {
                    return null;
                }

                // Returned as a new array, so adding or removing entries on it leaves the
                // service's own list unchanged.
                return _iapService.Catalog.ToArray();
            }
        }

        /// <summary>
        /// List of purchases history
        /// </summary>
        public IAPReceipt[] PurchaseHistory
        {
            get
            {
                if (_iapService == null ||
                    _iapService.PurchaseHistory == null)
                {
                    return null;
                }

                // Only the dictionary's values are returned and the item-id keys are dropped; the
                // order follows the dictionary's enumeration.
                return new List<IAPReceipt>(
                    _iapService
                        .PurchaseHistory
                        .Values
                )
                    .ToArray();
            }
        }

        #endregion

        /// <summary>
        /// This will trigger when a purchase is completed
        /// </summary>
        public Action<IAPReceipt> OnPurchase;

        #region Singleton Methods

        /// <summary>
        /// Kept protected so code outside the class hierarchy cannot create instances with new.
        /// </summary>
        protected SYVADEX()
        {
            //Do nothing
        }

        #endregion

        private void Awake()
        {
            GameObject instance = GameObject.Instantiate(this.iapPrefab);
            DontDestroyOnLoad(instance);
            // Takes the prefab's name rather than the clone's, because Unity appends a suffix to
            // the names of instantiated objects.
            this.DefaultModuleName = this.iapPrefab.name;

            Debug.Log("SYVADEX: Initializing IAP..");
            _iapService =
                instance
                    .GetComponent<IAPBase>();

            // A easy shortcut :P
            _iapService
                .OnPurchase +=
                purchasedReceipt => {
                // Relays every purchase event from the service to OnPurchase subscribers,
                // including purchases not started through Purchase here.
                if (this.OnPurchase != null)
                {
                    this.OnPurchase(purchasedReceipt);
                }
            };

            _iapService
                .Init(
                (
                result,
                catalog) => {
                // The outcome is only logged; nothing else here is told whether initialization
                // succeeded.
                if (result.IsSuccess)
                {
                    Debug.Log("SYVADEX: Initialization successful!");
                }
                else
                {
                    Debug
                        .LogError(
                        "SYVADEX: Initialization failed: " +
                            result.Error.Message
                    );
                }
            }
            );
        }

        public void Purchase(
            string itemId,
            Action<IAPResult, IAPReceipt> callback
        )
        {
            Debug.Log("SYVADEX: Initiating purchase " + itemId);

            _iapService
                .Purchase(
                itemId,
                (
                result,
                receipt) => {
                if (callback == null)
                {
                    return;
                }

                // On success the service's result is replaced by a plain success result, so its
                // second flag and any error object do not reach the caller. Failures pass through
                // unchanged.
                if (result.IsSuccess)
                {
                    callback(new IAPResult(true, false, null), receipt);
                }
                else
                {
                    callback(result, receipt);
                }
            }
            );
        }

        public void Restore(
            Action<IAPResult, List<IAPReceipt>> callback
        )
        {
            Debug.Log("SYVADEX: Restoring purchases..");
            _iapService
                .Restore(
                (
                result,
                history) => {
                if (callback != null)
                {
                    // Turns the history keyed by item id into a list of receipts; a null history
                    // stays null.
                    callback(result, history != null ? new List<IAPReceipt>(history.Values) : null);
                }
            }
            );
        }
    }
}
