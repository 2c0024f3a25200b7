using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentaza.IAP;
using Fentaza.MideNo;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : SceneTest
{
    IAPResult result;
    IAPReceipt receipt;

    static SYVADEX Shop<T>() where T : IAPBase
    {
        var iapPrefab = Inactive(typeof(T).Name);
        iapPrefab.AddComponent<T>();
        var shopObject = Inactive("SYVADEX");
        shopObject.AddComponent<SYVADEX>().iapPrefab = iapPrefab;
        shopObject.SetActive(true);
        return SYVADEX.Instance;
    }

    void Buy(string itemId)
    {
        SYVADEX.Instance.Purchase(itemId, (r, rc) =>
        {
            result = r;
            receipt = rc;
        });
    }

    static IAPPrice Price(string itemId)
    {
        IAPPrice price = null;
        Object.FindObjectOfType<IAPBase>().GetLocalizedPrice(itemId, (r, p) => price = p);
        return price;
    }

    static string ErrorOf(System.Action<System.Action<IAPResult, object>> call)
    {
        string error = null;
        call((r, value) => error = r.Error.Message);
        return error;
    }

    [Fact]
    public void SandboxSellsItsCatalogThroughSYVADEX()
    {
        var shop = Shop<SandboxIAP>();
        Assert.Equal(16, shop.Catalog.Length);
        Assert.Contains("SYVADEX: Initialization successful!", Log);

        Buy("com.fentaza.sweetchain.gem03");
        Assert.True(result.IsSuccess);
        Assert.Equal("com.fentaza.sweetchain.gem03", receipt.ItemId);
        Assert.Equal("$ -666", Price("com.fentaza.sweetchain.vip_gold").LocalPrice);
    }

    [Fact]
    public void SandboxRefusesBeforeInitWhilePendingAndASecondInit()
    {
        var module = new GameObject("SandboxIAP").AddComponent<SandboxIAP>();
        Assert.Equal("Unity IAP must be initialized first.", ErrorOf(c => module.Purchase("x", (r, v) => c(r, v))));
        module.Init(null);
        Assert.Equal("IAP is already initialized.", ErrorOf(c => module.Init((r, v) => c(r, v))));

        string nested = null;
        module.Purchase("com.fentaza.sweetchain.gem01", (r, v) =>
            module.Purchase("com.fentaza.sweetchain.gem02", (r2, v2) => nested = r2.Error.Message));
        Assert.Equal("Another purchase is still pending.", nested);
    }

    [Fact]
    public void ChinaSellsInYuanOncePaymentIsSetUpAtSignIn()
    {
        var shop = Shop<ChinaIAP>();
        Assert.Equal(15, shop.Catalog.Length);
        Assert.All(shop.Catalog, item => Assert.Equal("元", item.CurrencyCode));
        Assert.False(IAPManager.isNormalCall);

        Buy("com.fentaza.sweetchain.gem03");
        Assert.Equal("Payment is not set up.", result.Error.Message);

        JKSDK.Instance.login("player1");
        Assert.Contains("JKSDK: Payment set up for player1", Log);
        Buy("com.fentaza.sweetchain.gem03");
        Assert.False(result.IsSuccess);
        Assert.Equal("Payment not made.", result.Error.Message);
        Assert.Equal(2800m, receipt.Price);

        JKSDK.Instance.approvesPayments = true;
        Buy("com.fentaza.sweetchain.gem03");
        Assert.True(result.IsSuccess);
        Assert.Equal("com.fentaza.sweetchain.gem03", receipt.ItemId);
        Assert.Equal(AppStoreType.Other, receipt.AppStore);
        Assert.NotNull(receipt.TransactionId);
        Assert.Equal("328", Price("com.fentaza.sweetchain.gem05").LocalPrice);
    }

    [Fact]
    public void UnityIAPSellsFromTheStoreAndKeepsItsPurchaseHistory()
    {
        var shop = Shop<UIAP>();
        Assert.Null(shop.Catalog);
        EngineHost.PlayFrame(0.02f);
        Assert.Equal(16, shop.Catalog.Length);
        Assert.Equal(328m, Price("com.fentaza.sweetchain.coin05").Price);

        Buy("com.fentaza.sweetchain.gem01");
        EngineHost.PlayFrame(0.02f);
        Assert.Equal("PaymentDeclined", result.Error.Message);
        Assert.Empty(shop.PurchaseHistory);

        IAPReceipt purchased = null;
        shop.OnPurchase += r => purchased = r;
        FakeStore.approvesPurchases = true;
        Buy("com.fentaza.sweetchain.gem01");
        EngineHost.PlayFrame(0.02f);
        Assert.True(result.IsSuccess);
        Assert.Equal("com.fentaza.sweetchain.gem01", purchased.ItemId);
        Assert.Contains("\"TransactionID\"", purchased.RawReceipt);
        Assert.Contains(purchased.TransactionId, purchased.Receipt);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SYVADEX-UIAP.dat")));

        List<IAPReceipt> restored = null;
        shop.Restore((r, receipts) => restored = receipts);
        Assert.Equal("com.fentaza.sweetchain.gem01", restored.Single().ItemId);

        EngineHost.NewScene("Shop");
        shop = Shop<UIAP>();
        Assert.Contains("UIAP: Loaded 1 purchased IAP!", Log);
        Assert.Equal(purchased.TransactionId, shop.PurchaseHistory.Single().TransactionId);
    }

    [Fact]
    public void UnityIAPRefusesBeforeInitWhilePendingAndASecondInit()
    {
        var module = new GameObject("UIAP").AddComponent<UIAP>();
        Assert.Equal("Unity IAP must be initialized first.", ErrorOf(c => module.Purchase("x", (r, v) => c(r, v))));
        Assert.Equal("Unity IAP must be initialized first.", ErrorOf(c => module.Restore((r, v) => c(r, v))));

        module.Init(null);
        Assert.Equal("Another initialization process is still pending.", ErrorOf(c => module.Init((r, v) => c(r, v))));
        EngineHost.PlayFrame(0.02f);
        Assert.Equal("IAP is already initialized.", ErrorOf(c => module.Init((r, v) => c(r, v))));

        module.Purchase("com.fentaza.sweetchain.gem01", null);
        Assert.Equal("Another purchase is still pending.", ErrorOf(c => module.Purchase("com.fentaza.sweetchain.gem02", (r, v) => c(r, v))));
    }
}
