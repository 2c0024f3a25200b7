/*
 * Sells in-app purchases through the JKSDK singleton. Init builds a fixed catalog of consumable
 * items priced in yuan, marks the store initialized, and creates a ChinaIAPService whose
 * purchase-complete event is routed back to this class. Separately, while the component is
 * enabled, a JKSDK login-success event is parsed for its account fields, which are stored and then
 * passed to the SDK's payment initialization. Purchase accepts one request at a time: it keeps the
 * caller's callback and sets IsProcessing until OnPurchaseComplete forwards the result and clears
 * the flag. GetLocalizedPrice answers from the catalog built by Init.
 */
using System;
using System.Collections.Generic;
using Fentaza.IAP;
using Fentaza.MideNo;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ChinaIAP : IAPBase
{
    /// <summary>
    /// Callback of the purchase in flight; each accepted Purchase overwrites it, and
    /// OnPurchaseComplete invokes it.
    /// </summary>
    private Action<IAPResult, IAPReceipt> resultCallback;
    /// <summary>
    /// Set only by a login-success event; InitJKSDKIAP returns early while it is false.
    /// </summary>
    private bool isLoggedIn = false;

    private string _accounName;
    private string _openId;
    private string _accessToken;

    private int _accounType;

    void Awake()
    {
        IsInitialized = false;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties the handler to the component's
        // enabled lifetime, so a disabled component receives no login events.
        JKSDK.Instance.onloginSuccessAction += OnloginSuccessAction;
    }

    void OnDisable()
    {
        JKSDK.Instance.onloginSuccessAction -= OnloginSuccessAction;
    }

    private void OnloginSuccessAction(string str)
    {
        // JsonUtility maps the payload's JSON fields by name onto LoginSuccessMessageCallback.
        LoginSuccessMessageCallback loginSuccessMessageCallback =
            JsonUtility.FromJson<LoginSuccessMessageCallback>(str);

        isLoggedIn = true;

        _accessToken = loginSuccessMessageCallback.access_token;
        _accounType = loginSuccessMessageCallback.account_type;
        _accounName = loginSuccessMessageCallback.account_name;
        _openId = loginSuccessMessageCallback.open_id;


        // The login fields must be stored before this call, because InitJKSDKIAP reads them and
        // passes them to initPay.
        InitJKSDKIAP();
    }

    public override void Init(Action<IAPResult, List<IAPPrice>> callback)
    {
        if (!IsInitialized)
        {
            IAPManager.isNormalCall = false;
            if (Debug.isDebugBuild)
            {
                Debug.Log("============== INIT IAP - NEW : is normal call : " + IAPManager.isNormalCall);
            }

            List<IAPPrice> prices = new List<IAPPrice>();
            

            // Each entry pairs an integer with a display string, where the integer is 100 times
            // the shown amount: 600 pairs with "6", and 32800 with "328". This first entry is
            // listed at 0 and "0".
            prices.Add(new IAPPrice("com.fentaza.sweetchain.gem02.alt", "itemTitle", "itemDescription", true, ItemType.Consumable, 0, "0", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.gem01", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 600, "6", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.gem02", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 1200, "12", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.gem03", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 2800, "28", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.gem04", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 6800, "68", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.gem05", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 32800, "328", "元"));

            prices.Add(new IAPPrice("com.fentaza.sweetchain.coin01", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 600, "6", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.coin02", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 1200, "12", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.coin03", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 2800, "28", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.coin04", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 6800, "68", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.coin05", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 32800, "328", "元"));
            
            prices.Add(new IAPPrice("com.fentaza.sweetchain.superpack", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 9900, "99", "元"));
            
            prices.Add(new IAPPrice("com.fentaza.sweetchain.vip_bronze", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 1200, "12", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.vip_silver", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 2800, "28", "元"));
            prices.Add(new IAPPrice("com.fentaza.sweetchain.vip_gold", "itemTitle",
                "itemDescription", true, ItemType.Consumable, 6800, "68", "元"));

            // The callback runs before Catalog and IsInitialized are assigned, so code inside it
            // that reads Catalog or calls Purchase still sees the state from before this call.
            if (callback != null) {
                callback.Invoke(new IAPResult(success: true, e: null), prices);
            }
            Catalog = prices;
            IsInitialized = true;


            _iapService = new ChinaIAPService(this);
            // Purchase results arrive through this event, and OnPurchaseComplete hands them to the
            // stored callback.
            _iapService.onPurchaseComplete += OnPurchaseComplete;
        }
        else
        {
            if (callback != null) {
                // A second Init rebuilds nothing; it reports failure together with the existing
                // Catalog.
                callback.Invoke(new IAPResult(false, true, new Exception("IAP is already initialized.")), Catalog);
            }
        }
    }

    private void InitJKSDKIAP()
    {
        Debug.Log("====== INIT JKSDK IAP =====");

        // initPay needs the login fields, so when no login has happened the method only logs and
        // returns.
        if (!isLoggedIn) return;
        
        JKSDK.Instance.initPay(1, _accessToken, _accounType, _accounName, _openId);
    }

    private void OnPurchaseComplete(IAPResult iapResult, IAPReceipt iapReceipt)
    {
        if (resultCallback != null) resultCallback(iapResult, iapReceipt);
        // The flag is cleared after the callback returns, so a Purchase started from inside that
        // callback is rejected as still pending.
        IsProcessing = false;
    }

    public override void Purchase(string itemId, Action<IAPResult, IAPReceipt> callback)
    {
        if (IsInitialized && !IsProcessing)
        {
            IsProcessing = true;
            resultCallback = callback;

            // _iapService is created only in Init, so this call depends on the IsInitialized check
            // above.
            _iapService.Purchase(itemId);
        }
        else if (IsProcessing)
        {
            if (callback != null) callback(new IAPResult(success: false, e: new Exception("Another purchase is still pending.")), null);
        }
        else
        {
            if (callback != null) callback(new IAPResult(success: false, e: new Exception("Unity IAP must be initialized first.")), null);
        }
    }

    public override void Restore(Action<IAPResult, Dictionary<string, IAPReceipt>> callback)
    {
    }

    public override void GetLocalizedPrice(string itemId, Action<IAPResult, IAPPrice> callback)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("========== ITEM ID : " + itemId + "==========");
        }
        // Linear scan that reports only the first matching id. If no id matches or the callback is
        // null, nothing is invoked at all.
        foreach (var item in Catalog)
        {
            if (item.ItemId == itemId && callback != null)
            {
                callback(new IAPResult(success: true), item);
                return;
            }
        }
    }
}
