/*
 * IAPBase implementation backed by SandboxIAPService, which completes purchases synchronously.
 * Init builds a fixed catalog of sixteen consumable entries, installs the service and hooks its
 * purchase event. Purchase stores the caller's callback and sets IsProcessing before asking the
 * service, and OnPurchaseComplete relays the result and clears the flag. GetLocalizedPrice looks
 * items up in the stored catalog by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Fentaza.IAP;

public class SandboxIAP : IAPBase
{
    public SandboxIAP()
    {
        
    }

    /// <summary>
    /// Runs its body only once; a later call leaves catalog and event hook untouched and reports
    /// failure with the existing Catalog, so the handler is never attached twice.
    /// </summary>
    public override void Init(Action<IAPResult, List<IAPPrice>> callback)
    {
        if (!IsInitialized)
        {
            // Built into a local list and published to Catalog only once complete; every entry
            // uses the same title, description and price values and differs only by id.
            var catalog = new List<IAPPrice>();
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.gem02.alt",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.gem01",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.gem02",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.gem03",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.gem04",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.gem05",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.coin01",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.coin02",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.coin03",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.coin04",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.coin05",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.coin_timed_offer.a",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.superpack",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.vip_bronze",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.vip_silver",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));
            catalog.Add(new IAPPrice(
                "com.fentaza.sweetchain.vip_gold",
                "itemTitle",
                "itemDescription",
                true,
                ItemType.Consumable,
                -666,
                "$ -666",
                "$"));

            IsInitialized = true;
            Catalog = catalog;

            _iapService = new SandboxIAPService();
            // Hooked once per component, so each purchase event reaches OnPurchaseComplete exactly
            // once.
            _iapService.onPurchaseComplete += OnPurchaseComplete;

            // The callback receives the same list now stored in Catalog, not a copy.
            if (callback != null)
                callback(new IAPResult(true, false), catalog);
        }
        else
        {
            if (callback != null)
                callback(new IAPResult(false, true, new Exception("IAP is already initialized.")), Catalog);
        }
    }

    /// <summary>
    /// Holds the callback of the latest purchase; it is not cleared after use, so it keeps a
    /// reference to the last caller.
    /// </summary>
    Action<IAPResult, IAPReceipt> resultCallback;
    /// <summary>
    /// IsProcessing is reset only after the callback returns; a callback that starts another
    /// purchase therefore gets the "Another purchase is still pending" failure.
    /// </summary>
    void OnPurchaseComplete(IAPResult iapResult, IAPReceipt iapReceipt)
    {
        if (resultCallback != null)
            resultCallback(iapResult, iapReceipt);
        IsProcessing = false;
    }

    public override void Purchase(string itemId, Action<IAPResult, IAPReceipt> callback)
    {
        // Example: a call with IsInitialized true and IsProcessing false sets the flag and stores
        // the callback, and the service fires OnPurchaseComplete before Purchase returns, leaving
        // IsProcessing false again.
        if (IsInitialized && !IsProcessing)
        {
            // The flag and callback must be set before the service call, because the service
            // raises its event inside that call; stored afterwards, the result would go to the
            // previous purchase's callback.
            IsProcessing = true;
            resultCallback = callback;
            _iapService.Purchase(itemId);
        }
        else if (IsProcessing)
        {
            // Reached while a purchase is in flight; the receipt argument is null.
            if (callback != null)
                callback(new IAPResult(false, false, new Exception("Another purchase is still pending.")), null);
        }
        else
        {
            // Reached only when neither initialized nor processing.
            if (callback != null)
                callback(new IAPResult(false, false, new Exception("Unity IAP must be initialized first.")), null);
        }
    }

    public override void Restore(Action<IAPResult, Dictionary<string, IAPReceipt>> callback)
    {
    }

    public override void GetLocalizedPrice(string itemId, Action<IAPResult, IAPPrice> callback)
    {
        // Lookups do not check IsProcessing, so they work while a purchase is pending.
        if (IsInitialized)
        {
            // Linear search with ordinal string equality; the first entry whose ItemId matches is
            // returned, so for a duplicate id only the earliest counts.
            foreach (var iapItem in Catalog)
            {
                if (iapItem.ItemId == itemId)
                {
                    if (callback != null)
                        callback(new IAPResult(true, false), iapItem);
                    // If no entry matches, the loop ends without invoking the callback at all.
                    return;
                }
            }
        }
        else
        {
            if (callback != null)
                callback(new IAPResult(false, false, new Exception("Unity IAP must be initialized first.")), null);

        }
    }
}
