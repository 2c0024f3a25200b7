/*
 * Wraps Unity IAP behind a small event interface. Init builds the store configuration from the
 * default product catalog, prepares a receipt validator and starts Unity IAP with this object as
 * the store listener. Unity IAP then calls back into the IStoreListener methods: OnInitialized and
 * OnInitializeFailed raise onInit, while ProcessPurchase and OnPurchaseFailed turn the store
 * product into an IAPReceipt and raise onPurchaseComplete. Restore raises onRestoreComplete.
 * ValidatePurchase checks each new purchase here and is also called from outside to recheck saved
 * receipts. Purchase and Restore use fields that are set only in OnInitialized, so initialization
 * must have succeeded first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Subscription = UnityEngine.Purchasing.Security.AppleInAppPurchaseReceipt;

namespace Fentaza.IAP
{
    /// <summary>
    /// Holds the store name, transaction id and payload, the three parts of a Unity IAP receipt
    /// wrapper whose Payload key ProcessPurchase reads.
    /// </summary>
    public class PurchaseReceipt
    {
        /// <summary>
        /// Name of app store provider
        /// </summary>
        public string Store;

        /// <summary>
        /// Transaction Id
        /// </summary>
        public string TransactionId;

        /// <summary>
        /// Json Payload
        /// </summary>
        public string Payload;
    }

    /// <summary>
    /// Pair of fields matching the json and signature keys that ProcessPurchase reads from a Google
    /// Play payload.
    /// </summary>
    public class GooglePayloadData
    {
        public string signature;
        public string json;
    }

    public class UIAPService : IIAPService, IStoreListener
    {
        // Unity IAP

        private IStoreController _storeController;
        /// <summary>
        /// Taken from the extension provider in OnInitialized; used by Restore and to register the
        /// deferred-purchase listener.
        /// </summary>
        private IAppleExtensions _appleExtensions;
        /// <summary>
        /// Store chosen by the purchasing module. It decides which store-specific branch Restore
        /// and ValidatePurchase take, and it is converted into every receipt's store type.
        /// </summary>
        private AppStore _appStoreType;
        /// <summary>
        /// Built in Init from the Google Play and Apple tangle data plus the app identifier; its
        /// Validate method checks receipts against them.
        /// </summary>
        private CrossPlatformValidator _validator;

        public UIAPService()
        {

        }

        /// <summary>
        /// Triggered signal when purchase activity is completed
        /// </summary>
        public event System.Action<IAPResult, IAPReceipt> onPurchaseComplete;
        /// <summary>
        /// Raised by Restore with a null receipt list in both of its branches; only the result's
        /// success flag carries information.
        /// </summary>
        public event System.Action<IAPResult, List<IAPReceipt>>
            onRestoreComplete;
        /// <summary>
        /// Raised by OnInitialized with the product list, or by OnInitializeFailed with an error
        /// and a null list.
        /// </summary>
        public event System.Action<IAPResult, List<IAPPrice>> onInit;

        public void Init()
        {
            var module = StandardPurchasingModule.Instance();

            // The FakeStore supports: no-ui (always succeeding), basic ui (purchase pass/fail), and
            // developer ui (initialization, purchase, failure code setting).
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            var builder = ConfigurationBuilder.Instance(module);

            // Each product in the default catalog is registered under its own id. When it lists
            // store-specific ids, those ids are mapped as well. Example: product "gems" with store
            // id "gems_android" for "GooglePlay" adds ids.Add("gems_android", {"GooglePlay"}), so
            // that store sells "gems_android" while code keeps using "gems".
            var catalog = ProductCatalog.LoadDefaultCatalog();

            foreach (var product in catalog.allProducts)
            {
                if (product.allStoreIDs.Count > 0)
                {
                    var ids = new IDs();

                    foreach (var storeId in product.allStoreIDs)
                    {
                        ids
                            .Add(
                            storeId.id,
                            new string[] { storeId.store }
                        );
                    }

                    builder
                        .AddProduct(product.id, product.type, ids);
                }
                else
                {
                    builder
                        .AddProduct(product.id, product.type);
                }
            }

            _appStoreType = module.appStore;
            // Passing the app identifier makes the validator reject receipts issued for another
            // bundle id with InvalidBundleIdException, which ValidatePurchase catches.
            _validator =
                new CrossPlatformValidator(
                    GooglePlayTangle.Data(),
                    AppleTangle.Data(),
                    Application.identifier
                );
            // Returns without a result; Unity IAP reports the outcome later through OnInitialized
            // or OnInitializeFailed on this object.
            UnityPurchasing.Initialize(this, builder);
        }

        public void Purchase(string itemId)
        {
            Debug.Log("UIAPService: Purchasing IAP " + itemId);
            // Requires OnInitialized to have run, since the controller is set there. The outcome
            // arrives later through ProcessPurchase or OnPurchaseFailed.
            _storeController.InitiatePurchase(itemId);
        }

        public void Restore()
        {
            Debug.Log("UIAPService: Restoring transactions..");

            // Only the Apple App Store runs a real restore, and its callback's bool becomes the
            // result's success flag. On every other store, success is reported at once without
            // contacting the store.
            if (_appStoreType == AppStore.AppleAppStore)
            {
                _appleExtensions
                    .RestoreTransactions(
                    (
                        isSuccess) => {
                    if (onRestoreComplete != null)
                    {
                        onRestoreComplete(
                            new IAPResult(isSuccess, false, null),
                            null
                        );
                    }
                });
            }
            else
            {
                if (onRestoreComplete != null)
                {
                    onRestoreComplete(
                        new IAPResult(true, false, null),
                        null
                    );
                }
            }
        }

        #region IStoreListener

        public void OnInitialized(
            IStoreController controller,
            IExtensionProvider extensions
        )
        {
            // Both values are kept for later Purchase and Restore calls; the deferred listener
            // registered next only logs Apple purchases that are waiting for approval.
            _storeController = controller;
            _appleExtensions = extensions.GetExtension<IAppleExtensions>();

            _appleExtensions
                .RegisterPurchaseDeferredListener(OnDeferred);

            var prices = new List<IAPPrice>();

            // Every product the controller knows becomes an IAPPrice with its localized metadata,
            // whether or not it is available. Availability is stored as a field, not used as a
            // filter.
            foreach (var product in controller.products.all)
            {
                prices
                    .Add(
                    new IAPPrice(
                        product.definition.id,
                        product.metadata.localizedTitle,
                        product.metadata.localizedDescription,
                        product.availableToPurchase,
                        ConvertItemType(product.definition.type),
                        product.metadata.localizedPrice,
                        product.metadata.localizedPriceString,
                        product.metadata.isoCurrencyCode
                    )
                );
            }

            Debug.Log("UIAPService: Unity IAP initialized!");

            if (onInit != null)
            {
                onInit(new IAPResult(true, false, null), prices);
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("UIAPService: Unity IAP initialization failed!");
            string errorMessage = null;

            // The three known failure reasons get readable messages; any other reason gets a
            // generic one.
            switch (error)
            {
                case InitializationFailureReason
                    .AppNotKnown:
                    errorMessage =
                        "Application has not been uploaded to publisher console.";
                    break;
                case InitializationFailureReason
                    .PurchasingUnavailable:
                    errorMessage = "Billing is disabled by the device.";
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    errorMessage =
                        "There is no available products to purchase. Please set up IAP items in the corresponding store first.";
                    break;
                default:
                    errorMessage = "Unknown Unity initialization error.";
                    break;
            }

            // Fire signal: IAP initialization failed
            if (onInit != null)
            {
                onInit(
                    new IAPResult(
                        false,
                        false,
                        new System.Exception(errorMessage)
                    ),
                    null
                );
            }
        }

        /// <summary>
        /// <para>Triggered when Unity IAP processes a purchase</para>
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug
                .Log(
                "UIAPService: Processing purchase " +
                    e.purchasedProduct.definition.id
            );

            // Validation runs before any event is raised. A non-null error turns the purchase into
            // a failed result that still carries the raw receipt but no json or signature.
            Exception error =
                this
                    .ValidatePurchase(
                    e.purchasedProduct.receipt,
                    ConvertItemType(e.purchasedProduct.definition.type)
                );

            // Events are raised only when onPurchaseComplete has a subscriber; the method returns
            // Complete either way.
            if (onPurchaseComplete != null)
            {
                if (error != null)
                {
                    onPurchaseComplete(
                        new IAPResult(
                            false,
                            false,
                            error
                        ),
                        new IAPReceipt(
                            e.purchasedProduct.definition.id,
                            e.purchasedProduct.metadata.localizedTitle,
                            e.purchasedProduct.metadata.localizedDescription,
                            ConvertItemType(
                                e.purchasedProduct.definition.type
                            ),
                            e.purchasedProduct.metadata.localizedPrice,
                            e.purchasedProduct.metadata.localizedPriceString,
                            e.purchasedProduct.metadata.isoCurrencyCode,
                            ConvertAppStoreType(_appStoreType),
                            e.purchasedProduct.transactionID,
                            e.purchasedProduct.receipt,
                            null,
                            null
                        )
                    );
                }
                else
                {
                    string json = string.Empty;
                    string signature = string.Empty;

                    // The receipt is a JSON wrapper whose Payload string is decoded as JSON a
                    // second time. On Google Play that inner object carries the json and signature
                    // values copied into the receipt.
                    var wrapper =
                        MiniJson
                            .JsonDecode(e.purchasedProduct.receipt) as
                            Dictionary<string, object>;

                    string inappData = (string)wrapper["Payload"];
                    Dictionary<string, object> inappDataWrapper =
                        (Dictionary<string, object>)MiniJson
                            .JsonDecode(inappData);

                    // When decoding the payload gives null, json and signature keep their
                    // empty-string defaults.
                    if (inappDataWrapper != null)
                    {
                        json =
                            (string)
                                inappDataWrapper["json"];
                        signature =
                            (string)
                                inappDataWrapper["signature"];
                    }

                    // Fire signal: Purchase success
                    onPurchaseComplete(
                        new IAPResult(
                            true,
                            false,
                            null
                        ),
                        new IAPReceipt(
                            e.purchasedProduct.definition.id,
                            e.purchasedProduct.metadata.localizedTitle,
                            e.purchasedProduct.metadata.localizedDescription,
                            ConvertItemType(
                                e.purchasedProduct.definition.type
                            ),
                            e.purchasedProduct.metadata.localizedPrice,
                            e.purchasedProduct.metadata.localizedPriceString,
                            e.purchasedProduct.metadata.isoCurrencyCode,
                            ConvertAppStoreType(_appStoreType),
                            e.purchasedProduct.transactionID,
                            e.purchasedProduct.receipt,
                            json,
                            signature
                        )
                    );
                }
            }

            // Complete tells Unity IAP that the transaction is finished, whether validation passed
            // or failed, so it is not delivered to ProcessPurchase again.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Triggered when a purchase failed
        /// </summary>
        public void OnPurchaseFailed(
            Product i,
            PurchaseFailureReason p
        )
        {
            Debug.Log("UIAPService: Purchase failed for " + i.definition.id);
            if (onPurchaseComplete != null)
            {
                // User cancellation is reported with the second IAPResult flag set, and other
                // failure reasons with it clear. Both use the reason's name as the error message
                // and a receipt with no transaction id or receipt data.
                if (p == PurchaseFailureReason.UserCancelled)
                {
                    onPurchaseComplete(
                        new IAPResult(
                            false,
                            true,
                            new System.Exception(p.ToString())
                        ),
                        new IAPReceipt(
                            i.definition.id,
                            i.metadata.localizedTitle,
                            i.metadata.localizedDescription,
                            ConvertItemType(i.definition.type),
                            i.metadata.localizedPrice,
                            i.metadata.localizedPriceString,
                            i.metadata.isoCurrencyCode,
                            ConvertAppStoreType(_appStoreType),
                            null,
                            null,
                            null,
                            null
                        )
                    );
                }
                else
                {
                    onPurchaseComplete(
                        new IAPResult(
                            false,
                            false,
                            new System.Exception(p.ToString())
                        ),
                        new IAPReceipt(
                            i.definition.id,
                            i.metadata.localizedTitle,
                            i.metadata.localizedDescription,
                            ConvertItemType(i.definition.type),
                            i.metadata.localizedPrice,
                            i.metadata.localizedPriceString,
                            i.metadata.isoCurrencyCode,
                            ConvertAppStoreType(_appStoreType),
                            null,
                            null,
                            null,
                            null
                        )
                    );
                }
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Validate purchase.
        /// This method has built with Unity IAP
        /// and will validate only in app stores Apple AppStore and Google Play
        /// </summary>
        public System.Exception ValidatePurchase(
            string iapReceipt,
            ItemType type
        )
        {
            Exception error = null;
            // Validation is skipped in development builds, so every receipt passes there. In
            // release builds only Google Play and Apple App Store receipts are checked; other
            // stores also get null.
            if (!Debug.isDebugBuild)
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                if (_appStoreType == AppStore.GooglePlay ||
                    _appStoreType == AppStore.AppleAppStore)
                {
                    try
                    {
                        Debug
                            .Log(
                            "UIAPService: Validating purchase: " + iapReceipt
                        );
                        // The CrossPlatformValidator is only implemented for Apple App Store and Google Play
                        IPurchaseReceipt[] receipts =
                            _validator
                                .Validate(
                                iapReceipt
                            );

                        // Stops at the first failing receipt in the array. If every receipt passes
                        // its checks, error stays null.
                        foreach (IPurchaseReceipt productReceipt in receipts)
                        {
                            var googleReceipt =
                                productReceipt as GooglePlayReceipt;
                            if (googleReceipt != null)
                            {
                                var purchaseState = googleReceipt.purchaseState;
                                // Any Google purchase state other than Purchased, such as
                                // cancelled or refunded, fails validation.
                                if (purchaseState !=
                                    GooglePurchaseState.Purchased)
                                {
                                    error =
                                        new System
                                            .Exception(
                                            "UIAPService: Purchase is cancelled / refunded."
                                        );
                                    break;
                                }
                            }

                            var appleReceipt = productReceipt as Subscription;
                            if (appleReceipt != null)
                            {
                                // Apple receipts get date checks only when the caller's item type
                                // is Subscription; other item types pass once Validate accepts the
                                // receipt.
                                if (type == ItemType.Subscription)
                                {
                                    // DateTime.MinValue marks an unset date. Example: an
                                    // expiration date one hour in the past fails as expired; an
                                    // unset expiration skips that check, and the cancellation date
                                    // is tested instead.
                                    if (appleReceipt
                                            .subscriptionExpirationDate !=
                                        DateTime.MinValue &&
                                        appleReceipt.subscriptionExpirationDate <
                                            DateTime.Now)
                                    {
                                        error =
                                            new System
                                                .Exception(
                                                "UIAPService: Subscription has expired"
                                            );
                                        break;
                                    }
                                    else if (appleReceipt.cancellationDate !=
                                        DateTime.MinValue &&
                                        appleReceipt.cancellationDate <
                                            DateTime.Now)
                                    {
                                        error =
                                            new System
                                                .Exception(
                                                "UIAPService: Subscription has been cancelled"
                                            );
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (InvalidBundleIdException e)
                    {
                        Debug.LogError("UIAPService: Invalid bundle Id.");
                        error = e;
                    }
                    catch (MissingStoreSecretException e)
                    {
                        Debug
                            .LogError(
                            "UIAPService: Missing store secret key."
                        );
                        error = e;
                    }
                    catch (IAPSecurityException e)
                    {
                        Debug.LogError("UIAPService: Invalid receipt.");
                        error = e;
                    }
                }
            }

            return error;
        }

        private void OnDeferred(Product item)
        {
            // Only logs the deferred item and raises no event.
            Debug
                .Log(
                "UIAPService: Apple purchase deferred: " +
                    item.definition.id
            );
        }

        private ItemType ConvertItemType(ProductType type)
        {
            // Only NonConsumable and Subscription are mapped by name; Consumable and any other
            // product type become Consumable.
            switch (type)
            {
                case ProductType
                    .NonConsumable:
                    return ItemType.NonConsumable;
                case ProductType
                    .Subscription:
                    return ItemType.Subscription;
                default:
                    return ItemType.Consumable;
            }
        }

        private AppStoreType ConvertAppStoreType(AppStore type)
        {
            // The Apple App Store maps to iTunes, Google Play to GooglePlay, and every other store
            // to Other.
            switch (type)
            {
                case AppStore.GooglePlay:
                    return AppStoreType.GooglePlay;
                case AppStore.AppleAppStore:
                    return AppStoreType.iTunes;
                default:
                    return AppStoreType.Other;
            }
        }

        #endregion
    }
}
