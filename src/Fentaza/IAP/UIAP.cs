/*
 * Implements the IAP module on Unity IAP through UIAPService and keeps one purchase receipt per
 * item, saved to a binary file after every change. Init loads that file, creates the service and
 * subscribes to its events. Once the store reports success, Init revalidates every saved receipt
 * and drops those that fail. Purchase and Restore share the IsProcessing flag, so only one of them
 * can be outstanding at a time. A pending purchase's callback waits in a queue keyed by item id
 * until OnPurchaseComplete releases it; that method also updates the history and raises
 * OnPurchase. Every public method other than Init requires a finished initialization.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.IAP
{
    public class UIAP : IAPBase
    {
        /// <summary>
        /// True only between starting the service's Init and its onInit callback; it stops a second
        /// Init call from creating another service in the meantime.
        /// </summary>
        private bool isInitializing;
        private const string savedPurchaseFile = "SYVADEX-UIAP.dat";

        /// <summary>
        /// Item id of the purchase in flight. Incoming receipts are matched against it to decide
        /// which completion ends the pending purchase.
        /// </summary>
        private string lastItemId;
        /// <summary>
        /// Callbacks waiting for a purchase result, keyed by item id. An entry is added only for a
        /// non-null callback and is removed when its receipt arrives.
        /// </summary>
        private Dictionary<string, System.Action<IAPResult, IAPReceipt>>
            purchaseQueue =
                new Dictionary<string, System.Action<IAPResult, IAPReceipt>>();
        private System.Action<IAPResult, Dictionary<string, IAPReceipt>>
            restoreCallback;

        public override void Init(
            System.Action<IAPResult, List<IAPPrice>> callback
        )
        {
            if (!IsInitialized && !isInitializing)
            {
                isInitializing = true;

                PurchaseHistory =
                    BinarySave<Dictionary<string, IAPReceipt>>
                        .Load(savedPurchaseFile);

                // When Load returns null, an empty history is used instead, so Count and later
                // lookups need no null checks.
                if (PurchaseHistory == null)
                {
                    PurchaseHistory = new Dictionary<string, IAPReceipt>();
                }

                Debug
                    .Log(
                    "UIAP: Loaded " + PurchaseHistory.Count +
                    " purchased IAP!"
                );

                // Create service and initialize
                _iapService = new UIAPService();

                // The handlers are attached before the service starts, so events the store raises
                // during or right after initialization reach this object.
                _iapService
                    .onPurchaseComplete += OnPurchaseComplete;
                _iapService
                    .onRestoreComplete += OnRestoreComplete;

                ((UIAPService)_iapService)
                    .onInit +=
                    (
                    result,
                    catalog) => {
                    // Only a successful start marks the module ready. A failure leaves
                    // IsInitialized false, and because isInitializing is reset below, a later Init
                    // call repeats the whole setup, including creating a new service.
                    if (result.IsSuccess)
                    {
                        IsInitialized = true;
                        Catalog = catalog;

                        List<string> toBeRemoved = new List<string>();

                        foreach (
                            KeyValuePair<string, IAPReceipt> pair in
                                PurchaseHistory
                        )
                        {
                            // ValidatePurchase returns null for a receipt that passes; any
                            // non-null error, such as a refunded Google order or an expired Apple
                            // subscription, marks the entry for removal. In debug builds and on
                            // other stores it always returns null, so nothing is removed.
                            if (
                                ((UIAPService)_iapService)
                                    .ValidatePurchase(
                                    pair.Value.Receipt,
                                    pair.Value.Type
                                ) !=
                                null
                            )
                            {
                                toBeRemoved.Add(pair.Key);
                            }
                        }

                        // Removal happens in a second loop because changing a Dictionary while
                        // enumerating it throws InvalidOperationException.
                        foreach (string itemId in toBeRemoved)
                        {
                            PurchaseHistory
                                .Remove(itemId);
                        }

                        BinarySave<Dictionary<string, IAPReceipt>>
                            .Save(
                            PurchaseHistory,
                            savedPurchaseFile
                        );
                    }

                    // The caller's callback runs on both success and failure, receiving whatever
                    // catalog the service supplied (null on failure).
                    if (callback != null)
                    {
                        callback(result, catalog);
                    }

                    isInitializing = false;
                };
                ((UIAPService)_iapService).Init();
            }
            else if (isInitializing)
            {
                // A second Init while one is pending fails at once with the second flag set; it
                // does not wait for the first attempt to finish.
                if (callback != null)
                {
                    callback(
                        new IAPResult(
                            false,
                            true,
                            new System
                                .Exception("Another initialization process is still pending.")
                        ),
                        null
                    );
                }
            }
            else
            {
                if (callback != null)
                {
                    // Already initialized is reported as a failure, but the existing catalog is
                    // still handed back.
                    callback(
                        new IAPResult(
                            false,
                            true,
                            new System.Exception("IAP is already initialized.")
                        ),
                        Catalog
                    );
                }
            }
        }

        public override void Purchase(
            string itemId,
            System.Action<IAPResult, IAPReceipt> callback
        )
        {
            // IsProcessing is also set by Restore, so a new purchase is refused while either a
            // purchase or a restore is outstanding.
            if (IsInitialized && !IsProcessing)
            {
                IsProcessing = true;
                // Example: Purchase("gems", cb) sets lastItemId to "gems" and queue["gems"] to cb.
                // When a receipt with ItemId "gems" arrives, OnPurchaseComplete calls cb, removes
                // the entry and clears IsProcessing. A receipt for any other item updates the
                // history but leaves the purchase pending.
                lastItemId = itemId;
                _iapService
                    .Purchase(itemId);

                if (callback != null)
                {
                    purchaseQueue
                        .Add(itemId, callback);
                }
            }
            else if (!IsInitialized)
            {
                if (callback != null)
                {
                    callback(
                        new IAPResult(
                            false,
                            false,
                            new System
                                .Exception("Unity IAP must be initialized first.")
                        ),
                        null
                    );
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(
                        new IAPResult(
                            false,
                            false,
                            new System
                                .Exception("Another purchase is still pending.")
                        ),
                        null
                    );
                }
            }
        }

        public override void Restore(
            System.Action<IAPResult, Dictionary<string, IAPReceipt>> callback
        )
        {
            // Restore uses the same IsProcessing slot as Purchase, so it is also refused while a
            // purchase is pending, with the restore message.
            if (IsInitialized && !IsProcessing)
            {
                IsProcessing = true;
                restoreCallback = callback;
                _iapService
                    .Restore();
            }
            else if (IsProcessing)
            {
                if (callback != null)
                {
                    callback(
                        new IAPResult(
                            false,
                            false,
                            new System
                                .Exception("Another restore is still pending.")
                        ),
                        null
                    );
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(
                        new IAPResult(
                            false,
                            false,
                            new System
                                .Exception("Unity IAP must be initialized first.")
                        ),
                        null
                    );
                }
            }
        }

        public override void GetLocalizedPrice(
            string itemId,
            System.Action<IAPResult, IAPPrice> callback
        )
        {
            if (IsInitialized)
            {
                // Linear search of the catalog by item id; the first match is returned with a
                // success result. If no entry matches, the callback is never called.
                foreach (IAPPrice item in Catalog)
                {
                    if (item.ItemId == itemId)
                    {
                        if (callback != null)
                        {
                            callback(
                                new IAPResult(
                                    true,
                                    false,
                                    null
                                ),
                                item
                            );
                        }

                        break;
                    }
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(
                        new IAPResult(
                            false,
                            false,
                            new System
                                .Exception("Unity IAP must be initialized first.")
                        ),
                        null
                    );
                }
            }
        }

        private void OnPurchaseComplete(IAPResult result, IAPReceipt receipt)
        {
            // Failed or cancelled purchases leave the history and the file untouched and raise no
            // OnPurchase event.
            if (result.IsSuccess)
            {
                // The history holds one receipt per item id, so a later purchase of the same item,
                // such as another consumable, replaces the earlier receipt.
                if (PurchaseHistory.ContainsKey(receipt.ItemId))
                {
                    PurchaseHistory[receipt.ItemId] = receipt;
                }
                else
                {
                    PurchaseHistory
                        .Add(receipt.ItemId, receipt);
                }

                // Written after every successful purchase so the history survives a restart; Init
                // revalidates it on the next start.
                BinarySave<Dictionary<string, IAPReceipt>>
                    .Save(PurchaseHistory, savedPurchaseFile);

                if (OnPurchase != null)
                {
                    OnPurchase(receipt);
                }
            }

            // Only the receipt for the pending item id ends the pending purchase; receipts for
            // other items leave IsProcessing and lastItemId as they were.
            if (IsProcessing && receipt.ItemId == lastItemId)
            {
                System.Action<IAPResult, IAPReceipt> queuedCallback;

                if (purchaseQueue.TryGetValue(lastItemId, out queuedCallback))
                {
                    queuedCallback(result, receipt);
                    purchaseQueue.Remove(lastItemId);
                }

                IsProcessing = false;
                lastItemId = null;
            }
        }

        private void OnRestoreComplete(
            IAPResult result,
            List<IAPReceipt> receipts
        )
        {
            if (restoreCallback != null)
            {
                // Hands back the whole saved history rather than the receipt list from the
                // service, which UIAPService passes as null. Restored transactions reach the
                // history separately through OnPurchaseComplete.
                restoreCallback(result, PurchaseHistory);
                restoreCallback = null;
            }

            // Cleared unconditionally, so any restore completion from the service frees the slot
            // for the next Purchase or Restore.
            IsProcessing = false;
        }
    }
}
