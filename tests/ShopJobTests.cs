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
        /// <summary>
        /// Products are built from the gem package ids. Each purchase is answered at once by
        /// handing ProcessPurchase a product carrying the receipt "receipt-" + id, so the paid flow
        /// runs with no real store.
        /// </summary>
        public ProductCollection products { get; } = new ProductCollection(IAPLorrarex.PRODUCT_PACKAGE_GEM.Select(id => new Product(id)).ToArray());
        public void InitiatePurchase(Product product) =>
            IAPLorrarex.getInstance().ProcessPurchase(new PurchaseEventArgs(new Product(product.definition.id, "receipt-" + product.definition.id)));
    }

    public ShopJobTests(LobbyServer fixture) : base(fixture) { }

    GameServer.PlayerData Me => server.socket.Find(UserModel.getInstance().userId);

    // the shown cell (a copy of a list's cell prefab) with a component T that shows this text
    static T Cell<T>(string text) where T : Component =>
        Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.GetComponentsInChildren<Text>().Any(t => t.text == text));

    /// <summary>
    /// Runs a console command that calls a method on a named object; the test fails, with the
    /// current screen dump as its message, when the engine reports no active object by that name.
    /// </summary>
    static void Click(string obj, string method) => Assert.True(!UnityEngine.StandIn.Engine.Execute("call " + obj + " " + method).Contains("no active object"), Slide);

    // what the account holds besides (as bought earlier), sent again to the client as at a new start
    void Stock(System.Action<GameServer.PlayerData> give, System.Func<bool> shown)
    {
        // give edits the server record directly; inventoryListItem then asks for the list again,
        // and the wait lasts until shown reports the items on the client.
        give(Me);
        Game.GetInstance().session.inventoryListItem();
        Until(shown, "inventory");
    }

    // yes to the one question shown
    static void Ok()
    {
        // Exactly one PopupConfirm must be present, so a leftover or stacked question makes the
        // wait run out instead of answering the wrong one.
        Until(() => Object.FindObjectsOfType<PopupConfirm>().Length == 1, "a question");
        Find<PopupConfirm>().OkOnClick();
    }

    static UserInventoryModel Inventory => UserModel.getInstance().inventory;
    static string Slide => UnityEngine.StandIn.Engine.Show();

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
        // Choden opens the black market tab; its Puppy lot shows that the tab has loaded.
        Click("Choden", "onClick");
        Until(() => Cell<ShopItemController>("Puppy") != null, "black market shown");
        Click("PopupShop(Clone)", "onForceRefresh");
        Click("PopupConfirm(Clone)", "OkOnClick");
        Click("PopupConfirm(Clone)", "OkOnClick");   // a second tap while it closes pays nothing more
        Until(() => Cell<ShopItemController>("Puppy") == null, "new lots");
        // The refresh costs 10 of a new player's 20 gems.
        Assert.Equal(10, Me.gem);
        Until(() => Slide.Contains("gemValue/gemValue: 10"), "gems left shown");

        Click("Choden", "onClick");   // a harmless mistake: refreshing again without the fee
        Until(() => GameObject.Find("PopupConfirm(Clone)") == null, "confirm closed");
        Click("PopupShop(Clone)", "onForceRefresh");
        Click("PopupConfirm(Clone)", "OkOnClick");
        Until(() => GameObject.Find("PopupConfirm(Clone)") == null, "confirm closed");
        // With 10 gems left, the refresh confirmed just before takes them all, so this one is
        // refused and the balance stays 0.
        Click("PopupShop(Clone)", "onForceRefresh");
        Click("PopupConfirm(Clone)", "OkOnClick");
        Until(() => UnityEngine.StandIn.Engine.Show().Contains("Not enough gems."), "refused");
        Assert.Equal(0, Me.gem);

        Click("Boss", "onClick");
        Until(() => Slide.Contains("m_ImgPrice [image]: icon_boss"), "boss points' icon");
        Click("Huychuong", "onClick");
        Until(() => Slide.Contains("m_ImgPrice [image]: icon_medal"), "medals' icon");
    }

    [Fact]
    public void J40_BuyItemAndUnlockHero()
    {
        Shop();
        Cell<ShopItemController>("Gold Key").onClick();
        PopupBuyItem buy = Popup<PopupBuyItem>("PopupBuyItem(Clone)");
        // onMore raises the amount to 2 keys. One key takes gold from 2000 to 1800 in J55, so two
        // give 2000 - 2 × 200 = 1600.
        buy.onMore();
        buy.onBuy();
        Until(() => UserModel.getInstance().getGold() == 1600, "paid");
        Assert.Equal(2, Me.items[ItemConsumeModel.KEY_GOLD]);
        Assert.Equal(2, UserModel.getInstance().inventory.getItem(ItemConsumeModel.KEY_GOLD).number);
        Until(() => GameObject.Find("PopupBuyItem(Clone)") == null, "closed");

        Me.gem = 500;   // hero 4 costs 500 gems
        // Set on both sides, so that the client and the server hold the same 500.
        UserModel.getInstance().SetGem(500);
        bool bought = false;
        // The callback only flips bought, which the wait below polls.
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
        // With the guide marked done before Home, the first top-up offer is expected on entering
        // the home scene.
        GuideManager.getInstance().setGuideDone(GuideManager.GUIDE_ALL_DONE);
        Home(Unique("Vip"));
        Until(() => Find<PopupFirstRecharge>() != null, "first top-up offer");
        Find<PopupFirstRecharge>().onRecharge();
        Until(() => UnityEngine.StandIn.Engine.Show().Contains("m_ItemIAP[5]/m_TxtValue/m_TxtValue: 10000"), "pack values");
        // Once the offer has been opened, the flag that shows it at login is off.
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
        // With the default store controller the purchase fails with an OnPurchaseFailed toast, and
        // the gems stay at 20.
        Click("m_ItemIAP[1]", "onBuyClick");
        Assert.True(Toast("OnPurchaseFailed"));
        Assert.Equal(20, Me.gem);

        IStoreController unpaid = IAPLorrarex.getInstance().m_StoreController;
        // The controller is swapped for PaidStore only inside the try; finally puts the original
        // back even if the wait fails, so later tests meet the failing store again.
        IAPLorrarex.getInstance().m_StoreController = new PaidStore();
        try
        {
            Click("m_ItemIAP[1]", "onBuyClick");
            // 520 = the 20 held + 500 from pack 1.
            Until(() => UserModel.getInstance().getGem() == 520, "gems added");
        }
        finally { IAPLorrarex.getInstance().m_StoreController = unpaid; }
        // gemLoaded counts the bought gems, 500, which gives VIP 2.
        Assert.Equal(500, Me.gemLoaded);
        Assert.Equal(2, Me.vip);
    }

    [Fact]
    public void J55_SellAnItem()
    {
        Shop();
        // bought on the item tab, sold from the sell tab, which then lists it no more
        void BuyAndSell(string item, long bought, long sold)
        {
            // Vatpham is the item tab and Thanhly the sell tab; each round starts on the item tab.
            Click("Vatpham", "onClick");
            Cell<ShopItemController>(item).onClick();
            Popup<PopupBuyItem>("PopupBuyItem(Clone)").onBuy();
            Until(() => UserModel.getInstance().getGold() == bought, "bought");
            Click("Thanhly", "onClick");
            Until(() => Cell<ShopItemController>(item) != null, "sell list");
            Cell<ShopItemController>(item).onClick();
            Popup<PopupSellItem>("PopupSellItem(Clone)").onSell();
            Until(() => UserModel.getInstance().getGold() == sold, "sold at the rank's price");
            Until(() => Cell<ShopItemController>(item) == null && GameObject.Find("PopupBuyItem(Clone)") == null
                && GameObject.Find("PopupSellItem(Clone)") == null, "gone from the sell list");
        }
        // The Gold Key is bought for 200 (2000 → 1800) and sold for 50 (→ 1850).
        BuyAndSell("Gold Key", 1800, 1850);
        Assert.Equal(0, Me.items[ItemConsumeModel.KEY_GOLD]);
        // The Iron Bomb is bought for 1000 (1850 → 850) and sold for 500 (→ 1350).
        BuyAndSell("Iron Bomb", 850, 1350);
    }

    [Fact]
    public void J43_MonthCardReward()
    {
        Home(Unique("Card"));
        StoreAndBenefit.showYourSelf(StoreAndBenefit.PANEL_STORE);
        // The month card's status must read 1 before the paid tap.
        Until(() => IAPLorrarex.getInstance().IsInitialized() && UserModel.getInstance().mCardMonth.status == 1, "store ready");
        IStoreController unpaid = IAPLorrarex.getInstance().m_StoreController;
        IAPLorrarex.getInstance().m_StoreController = new PaidStore();
        try
        {
            Click("m_ItemIAP[6]", "onBuyClick");   // the month card, paid
            Until(() => UserModel.getInstance().mCardMonth.buy == 1, "card shown bought");
        }
        finally { IAPLorrarex.getInstance().m_StoreController = unpaid; }
        // With the card bought, the same button takes the day's reward: gems go to 350 and receive
        // turns 1.
        Click("m_ItemIAP[6]", "onBuyClick");
        Until(() => UserModel.getInstance().getGem() == 350 && UserModel.getInstance().mCardMonth.receive == 1, "today's gems");
        Click("m_ItemIAP[6]", "onBuyClick");   // taken today: nothing more
        Assert.Equal(350, Me.gem);
    }

    [Fact]
    public void J44_CardTopUpIsNeverPaidHere()
    {
        Home(Unique("Phone"));
        // The phone card top-up goes straight through the session; it is refused, and gems stay at
        // the starting 20.
        Game.GetInstance().session.PayCard("viettel", "1234", "5678");
        Until(() => Slide.Contains("The card could not be checked."), "refused");
        Assert.Equal(20, UserModel.getInstance().getGem());
    }

    [Fact]
    public void J45_BuyAndWearProfileAvatar()
    {
        Home(Unique("Face")).showChangeAvatar();
        Until(() => Cell<ItemUserAvatar>("Icon 2") != null, "avatar list");
        Cell<ItemUserAvatar>("Icon 2").AvatarClick();
        // Confirming buys Icon 2 for 1000 gold (2000 → 1000) and wears it at once.
        Ok();
        Until(() => UserModel.getInstance().getGold() == 1000, "bought");
        Assert.Equal(2, UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR));
        Assert.Equal(2, Me.avatar[PlayerAvatar.USER_AVATAR]);

        Cell<ItemUserAvatar>("Icon 3").AvatarClick();   // 1500 gold: too little, the gem exchange is offered
        // Two questions in turn: the purchase, then the offer to exchange gems for the missing
        // gold.
        Ok();
        Ok();
        Until(() => Find<PopupExchangeController>() != null, "exchange offered");
        Assert.DoesNotContain(3, Me.userAvatars);
    }

    [Fact]
    public void J46_EquipmentScreenWearsAUfoAndAGadget()
    {
        Home(Unique("Gear"));
        // Index 1 of a UFO's array holds its hp, as J50 shows, where stones raise it from 100 to
        // 120.
        Stock(p => { p.ufos[1] = new long[] { 50, 100 }; p.gadgets[901] = new long[] { 1, 1 }; }, () => Inventory.getItemGadget(901) != null);
        PopupEquipController.showYourSelf(PopupEquipController.TAB_UFO);
        Until(() => UserModel.getInstance().mUFO.getUFOById(1) != null && UserModel.getInstance().mSymbol != null, "lists");
        // Diabay opens the UFO list; onClick(0) on the tooltip wears the selected UFO.
        Click("Diabay", "OnClick");
        Click("m_PoolUfo/m_CellPrefab(Clone)/m_ItemGroup/m_ItemPrefab(Clone)", "onClick");
        Find<ToolTipReview>().onClick(0);
        Until(() => Me.avatar[PlayerAvatar.UFO] == 1, "worn");

        Click("Phukien", "OnClick");
        Assert.False(Find<PopupEquipController>().m_PoolUfo.gameObject.activeInHierarchy);   // left with its tab
        Click("m_Slots[0]", "onClickAdd");
        Click("PopupGadgetAll(Clone)/m_GridPool/m_CellPrefab(Clone)", "onClick");
        Until(() => Me.avatar[PlayerAvatar.GADGET[0].access_Id] == 901, "gadget worn");
    }

    [Fact]
    public void J47_UpgradeCostume()
    {
        Shop();   // 25 fragments of a costume not owned, bought in this session
        Click("Thoitrang", "onClick");
        Until(() => Cell<ShopItemController>("Bolt Pirate") != null, "fashion tab");
        Cell<ShopItemController>("Bolt Pirate").gameObject.SetActive(false);   // the costume for gems; its fragments follow
        Cell<ShopItemController>("Bolt Pirate").onClick();
        PopupBuyItem buy = Popup<PopupBuyItem>("PopupBuyItem(Clone)");
        // The amount starts at 1, so 24 onMore taps raise it to 25 fragments.
        for (int i = 1; i < 25; i++) buy.onMore();
        buy.onBuy();
        Until(() => Inventory.getAvatarFragment(5) != null, "fragments bought");
        PopupEquipController.showYourSelf(PopupEquipController.TAB_AVATAR);
        Until(() => Cell<BaseItemEquipGroup>("Bolt Pirate") != null, "costumes");
        Cell<BaseItemEquipGroup>("Bolt Pirate").UpgradeClick();
        // Index 0 of the costume turns 1 once it is made, and index 1 reads 5.
        Until(() => Me.costumes[5][0] == 1, "made from fragments");
        Assert.Equal(5, Me.costumes[5][1]);
        Until(() => Toast("Bandasohuutrangphucmoi") && Inventory.getAvatar(5).level == 1, "new costume shown");
        // 25 fragments bought, 5 left: making the costume used 20.
        Assert.Equal(5, Inventory.getAvatarFragment(5).number);
    }

    [Fact]
    public void J48_FeedAPet()
    {
        Home(Unique("Feeder"));
        // Index 1 of a pet's array is its level and index 0 its exp; three food of kind 2 are
        // held.
        Stock(p => { p.pets[2] = new long[] { 0, 1, 0, 0, 0 }; p.petFood[2] = 3; }, () => Inventory.getPetFood(2) != null);
        PopupEquipController.showYourSelf(PopupEquipController.TAB_PET);
        Until(() => Cell<BaseItemEquipGroup>("Kitty") != null, "pets");
        Cell<BaseItemEquipGroup>("Kitty").UpgradeClick();
        for (int i = 0; i < 3; i++)
        {
            Click("foodManager/m_CellPrefab(Clone)", "SetActive false");   // Bone: none held
            Click("foodManager/m_CellPrefab(Clone)", "onClick");          // Fish
        }
        // The three Fish give 150 exp in all, 50 each.
        Find<PopupPetFoodController>().UsedClick();
        Until(() => Me.petFood[2] == 0, "fed");
        Assert.Equal(2, Me.pets[2][1]);   // 150 exp: level 2 at 120, 30 over
        Assert.Equal(30, Me.pets[2][0]);
        Until(() => Inventory.getPet(2).level == 2, "shown");
    }

    [Fact]
    public void J49_PetUnlockStarAndEvolve()
    {
        Home(Unique("Tamer"));
        // Puppy starts at level 0 with 20 at index 3; Kitty starts at level 1 and index 2 at 3;
        // five GEM_OMEGA are held.
        Stock(p => { p.pets[1] = new long[] { 0, 0, 1, 20, 0 }; p.pets[2] = new long[] { 0, 1, 3, 0, 0 }; p.items[ItemConsumeModel.GEM_OMEGA] = 5; },
            () => Inventory.getPetFragment(1) != null && Inventory.getItem(ItemConsumeModel.GEM_OMEGA) != null);
        PopupEquipController.showYourSelf(PopupEquipController.TAB_PET);
        Until(() => Cell<BaseItemEquipGroup>("Puppy") != null, "pets");
        Cell<BaseItemEquipGroup>("Puppy").UpgradeStarPetClick();
        // Unlocking takes 10 of the 20 fragments, leaving 10.
        Until(() => Me.pets[1][1] == 1, "unlocked from 10 fragments");
        Until(() => Cell<BaseItemEquipGroup>("Puppy") != null, "list again");
        Cell<BaseItemEquipGroup>("Puppy").UpgradeStarPetClick();
        // The star takes the other 10, leaving index 3 at 0.
        Until(() => Me.pets[1][2] == 1 && Me.pets[1][3] == 0, "a star for 10 more");

        PetModel kitty = Inventory.getPet(2);
        ToolTipReviewPet.showYourself(Vector3.zero, kitty);
        ToolTipUpgradePet.showYourself(Vector3.zero, kitty);
        Find<ToolTipUpgradePet>().onClick();
        Until(() => Inventory.getPet(2).petLv == 1, "evolved");
        // Evolving Kitty uses all five GEM_OMEGA.
        Assert.Equal(0, Me.items[ItemConsumeModel.GEM_OMEGA]);
    }

    [Fact]
    public void J50_UpgradeUfoWithStones()
    {
        Home(Unique("Pilot"));
        { Me.ufos[1] = new long[] { 50, 100 }; Me.stones[1] = 3; }
        PopupEquipController.showYourSelf(PopupEquipController.TAB_UFO);
        Until(() => UserModel.getInstance().mUFO.getUFOById(1) != null, "UFO list");
        Click("Diabay", "OnClick");
        Click("m_PoolUfo/m_CellPrefab(Clone)/m_ItemGroup/m_ItemPrefab(Clone)", "onClick");
        Find<ToolTipReview>().onClick(1);
        Until(() => Slide.Contains("foodManager/m_CellPrefab(Clone)"), "stones");
        // Two stones selected: 3 → 1 left, and hp 100 → 120, so each stone adds 10.
        Click("foodManager/m_CellPrefab(Clone)", "onClick");
        Click("foodManager/m_CellPrefab(Clone)", "onClick");
        Find<PopupUFO>().UsedClick();
        Until(() => Me.stones[1] == 1, "used");
        Assert.Equal(120, Me.ufos[1][1]);
        Until(() => UserModel.getInstance().mUFO.getUFOById(1).hp == 120, "shown");
    }

    [Fact]
    public void J51_RefineBombAndTradeMaterials()
    {
        GameSelectScene home = Home(Unique("Smith"));
        Stock(p => { p.bombs[900] = new long[] { 1, 1 }; p.materials[5] = 1; p.atomic = 100; },
            () => Inventory.getMaterial(5) != null && Inventory.getListItem(7).Count == 1);
        // The client's atomic is set to the 100 the server holds.
        UserModel.getInstance().atomic.SetAtomic(100);
        home.showShopMaterial();
        Click("Shop", "onClick");
        Until(() => Cell<ItemInventory>("Metal Crystal 4") != null, "material shop");
        // Each hide takes the first active cell under that path out of reach; four hides in all,
        // so the click lands on the fifth cell.
        Click("gridPoolInventoryShop/gridPoolControl/m_CellPrefab(Clone)", "SetActive false");
        for (int i = 0; i < 3; i++) Click("gridPoolInventoryShop/gridPoolControl/m_CellPrefab(Clone)", "SetActive false");
        Click("gridPoolInventoryShop/gridPoolControl/m_CellPrefab(Clone)", "onClick");
        Click("PopupUpgradeBoom(Clone)", "BuyClick");
        Click("PopupConfirm(Clone)", "OkOnClick");
        // One Metal Crystal bought for 50 atomic: materials 1 → 2 and atomic 100 → 50.
        Until(() => Me.materials[5] == 2 && UserModel.getInstance().atomic.getAtomic() == 50, "bought for atomic");

        Click("Bom", "onClick");
        Click("gridPoolBoom/gridPoolControl/m_CellPrefab(Clone)", "onClick");
        // Two selections put both held materials into the refine.
        Click("gridPoolInventoryUpgrade/gridPoolControl/m_CellPrefab(Clone)", "onClick");
        Click("gridPoolInventoryUpgrade/gridPoolControl/m_CellPrefab(Clone)", "onClick");
        Find<UpgradeBoomController>().UpgradeClick();
        Until(() => Me.bombs[900][1] == 2, "refined");
        // The refine to level 2 costs 1000 gold (2000 → 1000).
        Assert.Equal(1000, Me.gold);
        Until(() => ((BombModel)Inventory.getListItem(7)[0]).level == 2, "shown");
    }

    [Fact]
    public void J52_UpgradeGadget()
    {
        GameSelectScene home = Home(Unique("Tinker"));
        Stock(p => p.gadgets[901] = new long[] { 2, 1 }, () => Inventory.getItemGadget(901) != null);
        home.showShopMaterial();
        Click("Phukien", "onClick");
        Click("m_UpgradeGadget/m_GridPool/m_CellPrefab(Clone)", "onClick");
        Click("m_UpgradeGadget", "onUpgrade");
        Until(() => Inventory.getItemGadget(901).Level == 2, "upgraded");
        // The gadget upgrade costs 600 gold (2000 → 1400).
        Assert.Equal(1400, Me.gold);
    }

    [Fact]
    public void J53_UseItems_RenameAndGoldChest()
    {
        GameSelectScene home = Home(Unique("User"));
        // One of item 1, two of item 2 and one of item 3 are held; items 2 and 3 are the chests
        // and the gold key of the check below.
        Stock(p => { p.items[1] = 1; p.items[2] = 2; p.items[3] = 1; }, () => Inventory.getItem(2) != null);
        home.showInventory();
        Until(() => Find<ItemInventory>() != null, "items");
        Click("m_CellPrefab(Clone)", "onClick");
        Find<ToolTipReview>().onClick(0);
        Popup<PopupChangeName>("PopupChangeName(Clone)");
        UnityEngine.StandIn.Engine.Execute("set m_IpNameNew Renamed");
        Click("PopupChangeName(Clone)", "onChangeName");
        Until(() => UserModel.getInstance().userName == "Renamed", "renamed");

        Click("m_CellPrefab(Clone)", "onClick");   // 2 chests, 1 key: the batch use of 2 is refused
        Find<ToolTipReview>().onClick(1);
        Until(() => Slide.Contains("You need a gold key for each chest."), "refused");
        UnityEngine.StandIn.Engine.Execute("wait 3");   // the popup's wait between two uses
        Click("m_CellPrefab(Clone)", "onClick");
        Find<ToolTipReview>().onClick(0);
        Until(() => UserModel.getInstance().getGold() == 3000, "a chest opened");
        Assert.Equal(0, Me.items[3]);
    }

    [Fact]
    public void J54_OpenEggAndChooseAPet()
    {
        GameSelectScene home = Home(Unique("Egg"));
        Stock(p => p.items[ItemConsumeModel.EGG] = 1, () => Inventory.getItem(ItemConsumeModel.EGG) != null);
        home.showInventory();
        Until(() => Find<ItemInventory>() != null, "items");
        Click("m_CellPrefab(Clone)", "onClick");
        Find<ToolTipReview>().onClick(0);
        Until(() => Cell<ItemInventory>("Dragon") != null, "pets to choose");
        Cell<ItemInventory>("Dragon").onClick();
        Find<PopupChooseGift>().OpenClick();
        Until(() => Me.pets.ContainsKey(3) && Me.pets[3][1] == 1, "Dragon hatched");
        Until(() => Inventory.getPet(3) != null, "shown");
    }

    [Fact]
    public void J56_ExchangeGemsForGold()
    {
        Home(Unique("Changer"));
        Click("TopBar", "GoldAddClick");
        Until(() => Find<PopupExchangeController>() != null, "offer");
        Find<PopupExchangeController>().BuyClick();
        // The first exchange lifts gold to 12000; each exchange takes 10 of the 20 gems, so the
        // second one empties them and the third is refused.
        Until(() => UserModel.getInstance().getGold() == 12000, "gold");
        Find<PopupExchangeController>().BuyClick();
        Until(() => UserModel.getInstance().getGem() == 0, "gems spent");
        Find<PopupExchangeController>().BuyClick();
        Until(() => Slide.Contains("Not enough gems."), "refused");
    }

    [Fact]
    public void J57_CraftABomb()
    {
        GameSelectScene home = Home(Unique("Crafter"));
        Me.materials[1] = 5;
        home.GraftClick();
        GraftSceneController graft = Popup<GraftSceneController>("GraftScene(Clone)");
        graft.TabClick(RewardModel.BOMB);
        Until(() => Slide.Contains("0. Iron Bomb"), "recipes");
        graft.ItemClick(0);
        Until(() => Slide.Contains("x5"), "parts");
        graft.GraftClick();
        // Crafting spends the five materials and 1000 gold (2000 → 1000) for one bomb.
        Until(() => Me.bombs.Count == 1 && Me.gold == 1000, "crafted");
        Assert.Equal(0, Me.materials[1]);
    }

    // the refusal (a slide message) a request gets
    static string Refused(Device d, int service, params long[] n) =>
        K2Socket1.parse<CommonVector>(d.Ask(service, N(n), BemConstants.SLIDE_MSG).data).aString[0];

    /// <summary>
    /// Builds a request body from the given numbers in order; with none, the vector is empty.
    /// </summary>
    static CommonVector N(params long[] n)
    {
        var v = new CommonVector();
        v.aNumber.AddRange(n);
        return v;
    }

    // a new player's requests from its own device
    void AsPlayer(System.Action<Device, GameServer.PlayerData> act)
    {
        // Each call makes a fresh account, so the rules tests start from a new player's balances.
        GameServer.Account a = Player(Unique("Rules"));
        using (var d = new Device(server, a))
        {
            d.Ask(50, new CommonVector());
            act(d, server.socket.Find(a.userId));
        }
    }

    [Fact]
    public void ShopRules_StockVipCurrencyPaymentsAndCards() => AsPlayer((d, p) =>
    {
        ProtoShopList black = K2Socket1.parse<ProtoShopList>(d.Ask(64, N(200)).data);
        Assert.Equal(black.aShop.Count, K2Socket1.parse<ProtoShopList>(d.Ask(64, N(200)).data).aShop.Count);   // kept, not made again
        ProtoShop lot = black.aShop[0];
        // One more than the first black-market lot holds.
        Assert.Equal("Out of stock.", Refused(d, 62, 200, lot.type, lot.imageId, lot.number + 1));
        Assert.Equal("The shop does not sell this.", Refused(d, 62, 3, RewardModel.HERO, 2, 1));
        d.Ask(64, N(203));
        Assert.Equal("Your VIP level is too low.", Refused(d, 62, 203, RewardModel.ITEM_CONSUME, ItemConsumeModel.GEM_OMEGA, 1));
        d.Ask(64, N(201));
        Assert.Equal("Not enough boss points.", Refused(d, 62, 201, RewardModel.ITEM_CONSUME, ItemConsumeModel.EGG, 1));
        d.Ask(64, N(3));
        Assert.Equal("Not enough gold.", Refused(d, 62, 3, RewardModel.ITEM_CONSUME, ItemConsumeModel.KEY_GOLD, 11));
        // Service 77 sells; no Gold Key is held, so selling one is refused.
        Assert.Equal("You do not have that many.", Refused(d, 77, RewardModel.ITEM_CONSUME, ItemConsumeModel.KEY_GOLD, 1));

        var iap = new CommonVector { aNumber = { 0 } };
        // With no receipt string the payment cannot be checked.
        Assert.Equal("The payment could not be checked.", K2Socket1.parse<CommonVector>(d.Ask(74, iap, BemConstants.SLIDE_MSG).data).aString[0]);
        Assert.Equal("You have no month card.", Refused(d, 79, 1));
        iap.aString.Add("receipt");
        iap.aNumber[0] = 7;   // the VIP month card
        // 770 = the 20 held + 750 from the card's payment; 750 is the bought total.
        Assert.Equal(new long[] { 770, 750 }, K2Socket1.parse<CommonVector>(d.Ask(74, iap).data).aNumber);
        // The day's card reward is 100 gems: 770 → 870.
        Assert.Equal(new long[] { RewardModel.GEM, 870, 100 }, K2Socket1.parse<CommonVector>(d.Ask(79, N(1)).data).aNumber);
        Assert.Equal("Today's reward is already taken.", Refused(d, 79, 1));
        Assert.Equal(2, p.vip);   // 750 gems bought: VIP 2 from 500

        Assert.Equal("This cannot be bought with gems.", Refused(d, 70, (long)AddType.TYPE_STAMINA));
        CommonVector attempt = K2Socket1.parse<CommonVector>(d.Ask(71, N(4)).data);
        // GetRange(4, 4) checks aNumber items 4 through 7 of the attempt's answer.
        Assert.Equal(new long[] { RewardModel.NUMBER_ATK, 1, 6, 1 }, attempt.aNumber.GetRange(4, 4));
        // With 100 gold, the 138 request for avatar 3 is refused and the avatar is not added.
        p.gold = 100;
        Assert.Equal("Not enough gold.", Refused(d, 138, 3));
        Assert.DoesNotContain(3, p.userAvatars);
    });

    [Fact]
    public void EquipmentRules_CostsChecksAndFailedRefine() => AsPlayer((d, p) =>
    {
        // Pet 2 is owned with 5 at index 3; bomb 1 is at level 1 and bomb 2 at level 3; gadget 3
        // holds 10 at index 1.
        p.pets[2] = new long[] { 0, 1, 0, 5, 0 };
        p.bombs[1] = new long[] { 1, 1 };
        p.bombs[2] = new long[] { 1, 3 };
        p.gadgets[3] = new long[] { 1, 10 };
        p.materials[1] = 2;
        p.items[101] = 1;
        p.items[ItemConsumeModel.TRANS_LEVEL_BOMB] = 1;
        Assert.Equal("Not enough fragments.", Refused(d, 134, 2));
        Assert.Equal("You do not have that much food.", Refused(d, 137, 2, 1, 1));
        Assert.Equal("You have no such UFO.", Refused(d, 149, 1, 1, 1));
        Assert.Equal("The gadget is at its top level.", Refused(d, 142, 3));
        Assert.Equal("Not enough atomic.", Refused(d, 131, 1, 1));
        Assert.Equal("You do not have that many.", Refused(d, 133, 1, 3));
        Assert.Equal("This item is used in battle.", Refused(d, 66, 101, 1));
        Assert.Equal("The first item's level is not higher.", Refused(d, 66, ItemConsumeModel.TRANS_LEVEL_BOMB, 1, 1, 2));
        Assert.Equal("You do not have the parts.", Refused(d, 303, RewardModel.BOMB, 1));

        // two 5-point materials make 24% of the 40 points level 2 needs: gold and materials are lost, the level stays
        Assert.Equal(new long[] { 0, 1, 1000, 0, 1, 0 }, K2Socket1.parse<CommonVector>(d.Ask(132, N(1, 0, 1, 1)).data).aNumber);
        // The failed refine leaves bomb 1 at level 1.
        Assert.Equal(1, p.bombs[1][1]);
        CommonVector moved = K2Socket1.parse<CommonVector>(d.Ask(66, N(ItemConsumeModel.TRANS_LEVEL_BOMB, 1, 2, 1)).data);
        // Moving the level with TRANS_LEVEL_BOMB from bomb 2 to bomb 1 swaps them: bomb 2 ends at
        // level 1 and bomb 1 at level 3.
        Assert.Equal(new long[] { 0, 0, RewardModel.BOMB, 2, 1, 1, RewardModel.BOMB, 1, 1, 3 }, moved.aNumber);
    });
}
