/*
 * IIAPService whose Purchase raises onPurchaseComplete at once, inside the call, with a success
 * result and a fixed receipt for the requested item id.
 */
using System;
using System.Collections.Generic;

namespace Fentaza.IAP
{
    public class SandboxIAPService : IIAPService
    {
        public event Action<IAPResult, IAPReceipt> onPurchaseComplete;
        public event Action<IAPResult, List<IAPReceipt>> onRestoreComplete;

        public void Purchase(string itemId)
        {
            // With the arguments positioned as here, the trailing string fills rawReceipt, so the
            // receipt's Receipt and Signature stay null.
            if (onPurchaseComplete != null)
                onPurchaseComplete(
                    new IAPResult(true, false),
                    new IAPReceipt(
                        itemId,
                        "itemTitle",
                        "itemDescription",
                        ItemType.Consumable,
                        -666,
                        "$ -666",
                        "$",
			            AppStoreType.Other,
                        "transactionId",
                        "receipt"));
        }

        public void Restore()
        {
        }
    }
}
