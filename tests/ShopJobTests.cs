// The shop, store, payment, inventory and equipment jobs (J39-J57) through the game's own popups, against the stand-in
// server run in-process.
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ShopJobTests : ClientTests
{
    // The only paid store: a test's own, answering each purchase with a receipt.
    class PaidStore : IStoreController
    {
        public ProductCollection products { get; } = new ProductCollection(IAPLorrarex.PRODUCT_PACKAGE_GEM.Select(id => new Product(id)).ToArray());
        public void InitiatePurchase(Product product) =>
            IAPLorrarex.getInstance().ProcessPurchase(new PurchaseEventArgs(new Product(product.definition.id, "receipt-" + product.definition.id)));
    }

    public ShopJobTests(LobbyServer fixture) : base(fixture) { }

    GameServer.PlayerData Me => server.socket.Find(UserModel.getInstance().userId);

    // the shown cell (a copy of a list's cell prefab) with a component T that shows this text
    static T Cell<T>(string text) where T : Component =>
        Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.GetComponentsInChildren<Text>().Any(t => t.text == text));

    static void Click(string obj, string method) => Assert.DoesNotContain("no active object", UnityEngine.StandIn.Engine.Execute("call " + obj + " " + method));

    PopupShopController Shop()
    {
        Home(Unique("Shopper")).shopClick();
        Until(() => Cell<ShopItemController>("Gold Key") != null, "item tab shown");
        return Find<PopupShopController>();
    }

    [Fact]
    public void J39_ShopTabsAndRefresh()
    {
        Shop();
        Click("Choden", "onClick");
        Until(() => Cell<ShopItemController>("Puppy") != null, "black market shown");
        Click("PopupShop(Clone)", "onForceRefresh");
        Click("PopupConfirm(Clone)", "OkOnClick");
        Until(() => Cell<ShopItemController>("Puppy") == null, "new lots");
        Assert.Equal(10, Me.gem);

        Click("Choden", "onClick");   // a harmless mistake: refreshing again without the fee
        Click("PopupShop(Clone)", "onForceRefresh");
        Click("PopupConfirm(Clone)", "OkOnClick");
        Click("PopupShop(Clone)", "onForceRefresh");
        Click("PopupConfirm(Clone)", "OkOnClick");
        Until(() => UnityEngine.StandIn.Engine.Show().Contains("Not enough gems."), "refused");
        Assert.Equal(0, Me.gem);
    }

    [Fact]
    public void J40_BuyItemAndUnlockHero()
    {
        Shop();
        Cell<ShopItemController>("Gold Key").onClick();
        PopupBuyItem buy = Popup<PopupBuyItem>("PopupBuyItem(Clone)");
        buy.onMore();
        buy.onBuy();
        Until(() => UserModel.getInstance().getGold() == 1600, "paid");
        Assert.Equal(2, Me.items[ItemConsumeModel.KEY_GOLD]);
        Assert.Equal(2, UserModel.getInstance().inventory.getItem(ItemConsumeModel.KEY_GOLD).number);
        Until(() => GameObject.Find("PopupBuyItem(Clone)") == null, "closed");

        Me.gem = 500;   // hero 4 costs 500 gems
        UserModel.getInstance().SetGem(500);
        bool bought = false;
        PopupBuyItem.showYourSelf(new ShopModel(EquipModel.TYPE_HERO, DatabaseModel.getInstance().dataHero[4]), true, (m, n) => bought = true);
        Popup<PopupBuyItem>("PopupBuyItem(Clone)").onBuy();
        Until(() => bought, "hero unlocked");
        Assert.True(Me.heroes.ContainsKey(4));
        Assert.Equal(0, Me.gem);
        Assert.NotNull(UserModel.getInstance().inventory.getHero(4));
    }

    [Fact]
    public void J41_StoreAndVipBenefitsFirstRechargeAfterLogin()
    {
        GuideManager.getInstance().setGuideDone(GuideManager.GUIDE_ALL_DONE);
        Home(Unique("Vip"));
        Until(() => Find<PopupFirstRecharge>() != null, "first top-up offer");
        Find<PopupFirstRecharge>().onRecharge();
        Until(() => UnityEngine.StandIn.Engine.Show().Contains("m_ItemIAP[5]/m_TxtValue/m_TxtValue: 10000"), "pack values");
        Assert.False(MiniModel.Instance.ShowFirstRechargeWhenLogin);
        Find<StoreAndBenefit>().onBenefit();
        Assert.Contains("+5% gold after battle", UnityEngine.StandIn.Engine.Show());
    }

    [Fact]
    public void J42_BuyGems_UnpaidUnlessTheTestPays()
    {
        Home(Unique("Gem"));
        StoreAndBenefit.showYourSelf(StoreAndBenefit.PANEL_STORE);
        Until(() => IAPLorrarex.getInstance().IsInitialized(), "store ready");
        Click("m_ItemIAP[1]", "onBuyClick");
        Assert.True(Toast("OnPurchaseFailed"));
        Assert.Equal(20, Me.gem);

        IStoreController unpaid = IAPLorrarex.getInstance().m_StoreController;
        IAPLorrarex.getInstance().m_StoreController = new PaidStore();
        try
        {
            Click("m_ItemIAP[1]", "onBuyClick");
            Until(() => UserModel.getInstance().getGem() == 520, "gems added");
        }
        finally { IAPLorrarex.getInstance().m_StoreController = unpaid; }
        Assert.Equal(500, Me.gemLoaded);
        Assert.Equal(2, Me.vip);
    }

    [Fact]
    public void J55_SellAnItem()
    {
        Shop();
        Cell<ShopItemController>("Gold Key").onClick();
        Popup<PopupBuyItem>("PopupBuyItem(Clone)").onBuy();
        Until(() => UserModel.getInstance().getGold() == 1800, "bought");
        Click("Thanhly", "onClick");
        Until(() => Cell<ShopItemController>("Gold Key") != null, "sell list");
        Cell<ShopItemController>("Gold Key").onClick();
        Popup<PopupSellItem>("PopupSellItem(Clone)").onSell();
        Until(() => UserModel.getInstance().getGold() == 1850, "sold at the rank's price");
        Assert.Equal(0, Me.items[ItemConsumeModel.KEY_GOLD]);
    }
}
