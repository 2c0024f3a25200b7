/*
 * Buys items of an IAP module's catalog through JKSDK and reports each outcome through
 * onPurchaseComplete. Purchase looks the item up by id in the module's Catalog; an unknown id is
 * answered at once with a failed result and a null receipt. Otherwise the id, title and price cast
 * to int go to JKSDK.pay, and its answer becomes an IAPResult plus an IAPReceipt holding the order
 * id. Restore does nothing, and onRestoreComplete is never raised.
 */
using System;
using System.Collections.Generic;
using Fentaza.MideNo;

namespace Fentaza.IAP
{
    /// <summary>
    /// Pays for the items of an IAP module's catalog through JKSDK. The China store sells
    /// consumables only, so there is nothing to restore.
    /// </summary>
    public class ChinaIAPService : IIAPService
    {
        public event Action<IAPResult, IAPReceipt> onPurchaseComplete;
        public event Action<IAPResult, List<IAPReceipt>> onRestoreComplete;

        private readonly IAPBase _iap;

        public ChinaIAPService(IAPBase iap)
        {
            _iap = iap;
        }

        public void Purchase(string itemId)
        {
            IAPPrice item = _iap.Catalog.Find(x => x.ItemId == itemId);
            if (item == null)
            {
                if (onPurchaseComplete != null)
                    onPurchaseComplete(new IAPResult(false, false, new Exception("Unknown item " + itemId)), null);
                return;
            }

            // The price is in fen.
            JKSDK.Instance.pay(item.ItemId, item.ItemTitle, (int)item.Price, result =>
            {
                // A failed payment still gets a receipt built from the catalog item; only its
                // transaction id comes from the SDK's answer.
                if (onPurchaseComplete != null)
                    onPurchaseComplete(
                        result.isSuccess
                            ? new IAPResult(true, false, null)
                            : new IAPResult(false, false, new Exception(result.message)),
                        new IAPReceipt(
                            item.ItemId,
                            item.ItemTitle,
                            item.ItemDescription,
                            item.Type,
                            item.Price,
                            item.LocalPrice,
                            item.CurrencyCode,
                            AppStoreType.Other,
                            result.orderId));
            });
        }

        public void Restore()
        {
        }
    }
}
