/*
 * Tests for the shop's timed offer button. The constructor registers sprite, material and prefab
 * factories as resources, with hand-built prefabs for offer items, boosters, notices and the
 * confirm popup. Each test then sets combos with Offers and builds a live button with OfferButton.
 * Time moves through Pass, which pushes GamePrefs.OfferTime back by the same seconds it advances
 * the frame clock, so wall-clock periods and frame timers stay in step. Results are read from
 * GamePrefs, from the button's private fields through Get, and from the Host log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using T = ShopOfferType;

public class OfferTests : GameTest
{
    /// <summary>
    /// Created empty here and filled by each test before OfferButton runs, so the button sees the
    /// per-test icon tables.
    /// </summary>
    private readonly SpriteFactory _sprites;
    /// <summary>
    /// Registered below as the factory's _uiDisabled material; the purchase test expects a bought
    /// offer's background and items to switch to this exact instance.
    /// </summary>
    private readonly Material _grey;

    // The shop's prefabs and art; an offer item holds its frame, its icon (child 1) and its amount.
    public OfferTests()
    {
        _sprites = ScriptableObject.CreateInstance<SpriteFactory>();
        Host.PlaceResource("SpriteFactory", _sprites);
        _grey = Host.CreateAsset<Material>("Grey");
        MaterialFactory materials = ScriptableObject.CreateInstance<MaterialFactory>();
        // Set writes the private serialized field directly, because the factories expose no
        // setters.
        Set(materials, "_uiDisabled", _grey);
        Host.PlaceResource("MaterialFactory", materials);

        PrefabFactory prefabs = ScriptableObject.CreateInstance<PrefabFactory>();
        // Child order matters: Frame is child 0, Icon is child 1 (read through GetChild(1) in the
        // first test), and Amount is the last Text, which Amounts reads.
        GameObject item = Prefab("Item", typeof(RectTransform));
        Child(item, "Frame", typeof(Image));
        Child(item, "Icon", typeof(Image));
        Child(item, "Amount", typeof(Text));
        // The same prefab serves normal, costume and zone items, so every kind of item has the
        // same child layout.
        foreach (string field in new[] { "_shopOfferNormal", "_shopOfferCostume", "_shopOfferZone" })
        {
            Set(prefabs, field, item);
        }
        // A booster item gets its own prefab, whose amount text is expected to read "x3" for a
        // count of 3.
        ShopBoosterIcon booster = Prefab("Booster", typeof(ShopBoosterIcon)).GetComponent<ShopBoosterIcon>();
        Set(booster, "_icon", Child(booster.gameObject, "Icon", typeof(Image)).GetComponent<Image>());
        Set(booster, "_txtAmount", Child(booster.gameObject, "Amount", typeof(Text)).GetComponent<Text>());
        Set(prefabs, "_shopOfferBooster", booster.gameObject);
        // This notice is expected to appear with "A new offer is coming soon!" when a bought offer
        // is clicked, and to be gone 2 s later.
        GameObject notice = Prefab("Notice", typeof(UINotificationText));
        Set(notice.GetComponent<UINotificationText>(), "_text", Child(notice, "Text", typeof(Text)).GetComponent<Text>());
        Set(prefabs, "_uiNotificationText", notice);
        // The confirm popup is expected to hold a clone of the offer under _offerRoot and to own
        // the buy button that completes a gem purchase.
        ConfirmPurchaseOfferPopup confirm = Prefab("Confirm", typeof(ConfirmPurchaseOfferPopup)).GetComponent<ConfirmPurchaseOfferPopup>();
        Set(confirm, "_offerRoot", Child(confirm.gameObject, "Offer").transform);
        Set(confirm, "_buyButton", BuyButton(confirm.gameObject));
        Set(confirm, "_btnClose", Child(confirm.gameObject, "Close", typeof(Button)).GetComponent<Button>());
        Set(prefabs, "_confirmPurchaseOfferPopup", confirm.gameObject);
        // The gem-pack popup is a bare PopupBehaviour; the purchase-failure test finds it as the
        // only PopupBehaviour in the scene.
        Set(prefabs, "_buyGemPopup", Prefab("BuyGem", typeof(PopupBehaviour)));
        Host.PlaceResource("PrefabFactory", prefabs);
        MainCanvas();
    }

    /// <summary>
    /// Builds a buy button under parent; the icon is nested one level deeper under IconBox, and
    /// Text is what the tests read for the price and "Purchased".
    /// </summary>
    private static ShopBuyButton BuyButton(GameObject parent)
    {
        ShopBuyButton button = Child(parent, "Buy", typeof(Button), typeof(ShopBuyButton)).GetComponent<ShopBuyButton>();
        Set(button, "_icon", Child(Child(button.gameObject, "IconBox"), "Icon", typeof(Image)).GetComponent<Image>());
        Set(button, "_text", Child(button.gameObject, "Text", typeof(Text)).GetComponent<Text>());
        return button;
    }

    private static ShopOffer Item(ShopOfferType type, int value) => new ShopOffer(type, value);

    /// <summary>
    /// Every combo built here is priced in gems; the IAP combo in the failure test is built
    /// directly instead.
    /// </summary>
    private static ShopOfferCombo Combo(int gems, params ShopOffer[] items) => new ShopOfferCombo(2, new BuyData(BuyType.Gem, gems), items);

    /// <summary>
    /// hard fills the ordered hard-offer list and random fills the other list; both lists are tried
    /// in the rotation tests.
    /// </summary>
    private static void Offers(ShopOfferCombo[] hard, params ShopOfferCombo[] random)
    {
        Set(ShopConfig.Instance.MiscConfig, "_hardOfferCombos", hard);
        Set(ShopConfig.Instance.MiscConfig, "_offerCombos", random);
    }

    // The offer button as its prefab holds it; the clock ticks on the timer, above the clock box.
    private static ShopOfferButton OfferButton()
    {
        // Built inactive so every serialized field is in place before Unity runs the component's
        // Awake and OnEnable, which happen only on activation.
        GameObject go = Inactive("Offer", typeof(Button), typeof(ShopOfferButton));
        ShopOfferButton offer = go.GetComponent<ShopOfferButton>();
        GameObject timer = Child(go, "Timer", typeof(UIClock));
        GameObject clock = Child(timer, "ClockBox");
        Set(offer, "_countDownRoot", timer);
        Set(offer, "_clockBG", Child(clock, "ClockBG", typeof(Image)).GetComponent<Image>());
        // The Time text is left unassigned; TimeText finds it by name to read the clock.
        Child(clock, "Time", typeof(Text));
        // Each child is named after the field it fills, which keeps the lookup by field name
        // readable in the asserts.
        foreach (string field in new[] { "_background", "_multipleValue" })
        {
            Set(offer, field, Child(go, field, typeof(Image)).GetComponent<Image>());
        }
        foreach (string field in new[] { "_offerNormalRow1Root", "_offerNormalRow2Root", "_offerZoneRoot" })
        {
            Set(offer, field, Child(go, field).transform);
        }
        Set(offer, "_buyButton", BuyButton(go));
        Set(offer, "_pendingIAPObj", Prefab("Pending"));
        // Activating and then running one short frame lets Start pick the combo and draw the first
        // clock value before the test asserts.
        go.SetActive(true);
        Host.Frame(0.01f);
        return offer;
    }

    /// <summary>
    /// Returns the amount text of each item under a row root, in child order, by taking the last
    /// Text in each item.
    /// </summary>
    private static string[] Amounts(ShopOfferButton offer, string root) =>
        Get<Transform>(offer, root).Cast<Transform>().Select(i => i.GetComponentsInChildren<Text>().Last().text).ToArray();

    // Seconds of play that also pass on the wall clock, which the offer's period is measured by.
    private static void Pass(float seconds)
    {
        // Moving the stored start back makes the elapsed wall time grow by seconds without
        // waiting; with OfferTime = now − 86398, Pass(1) leaves 1 s of the 24-hour period and a
        // second Pass(1) ends it.
        GamePrefs.OfferTime = GamePrefs.OfferTime.Value.AddSeconds(-seconds);
        Host.Frame(seconds);
    }

    private static string TimeText(ShopOfferButton offer) => offer.GetComponentsInChildren<Text>().First(t => t.name == "Time").text;

    // The shop around the offer, on the stage selection screen; neither needs its Start here.
    private static void Shop()
    {
        // ShopManager and StageSelection are disabled before activation so their Start never runs;
        // only the references the offer's purchase touches are wired.
        GameObject shop = Inactive("Shop", typeof(ShopManager), typeof(ShopCostume), typeof(ShopMisc), typeof(StageSelection), typeof(StageZoneButtons));
        shop.GetComponent<ShopManager>().enabled = false;
        shop.GetComponent<StageSelection>().enabled = false;
        Set(shop.GetComponent<StageSelection>(), "_zoneButtons", shop.GetComponent<StageZoneButtons>());
        // The one permanent item is a DoubleCoin child, which the purchase test expects to be
        // deactivated once the Permanent item is granted.
        Set(shop.GetComponent<ShopMisc>(), "_permanentItems", new[] { Child(shop, "DoubleCoin") });
        shop.SetActive(true);
    }

    [Fact]
    public void OfferShowsAFullPeriodAndItsItemsTwoBelowTheRestAbove()
    {
        Sprite coins = Host.CreateSprite("Coins", 8, 8), zone = Host.CreateSprite("Zone2", 8, 8), badge = Host.CreateSprite("x2", 8, 8);
        // The 1000-coin item is expected to show the icon at index 1 of this table.
        Set(_sprites, "_coinPackIcons", new[] { null, coins });
        Set(_sprites, "_coinPackAmounts", new[] { 0, 500 });
        // With zone 2 in the combo, the background is expected to be entry 1 of this table.
        Set(_sprites, "_offerBGZones", new[] { null, zone });
        Set(_sprites, "_offerMultipleIcons", new[] { null, null, badge });
        // One hard combo of five items; the random combo is never shown, because the hard list
        // comes first.
        Offers(new[] { Combo(50, Item(T.Coin, 1000), Item(T.Gem, 20), Item(T.Zone, 2), Item(T.Star, 2), Item(T.ShieldBooster, 3)) },
            Combo(5, Item(T.Coin, 10)));
        // An out-of-range random index, which the first period is expected to reset to 0.
        GamePrefs.OfferIndex = 4;

        ShopOfferButton offer = OfferButton();

        // With no stored period start, a full 24-hour period begins now and OfferTime is stamped
        // with the current time.
        Assert.Equal("24:00:00", TimeText(offer));
        Assert.True((System.DateTime.Now - GamePrefs.OfferTime.Value).TotalSeconds < 1);
        Assert.Equal(0, GamePrefs.OfferIndex);
        // Coins and gems go to row 2, with coins grouped as "1,000"; stars and the booster go to
        // row 1, shown as "2" and "x3"; the zone gets its own root with a single child.
        Assert.Equal(new[] { "1,000", "20" }, Amounts(offer, "_offerNormalRow2Root"));
        Assert.Equal(new[] { "2", "x3" }, Amounts(offer, "_offerNormalRow1Root"));
        Assert.Single(Get<Transform>(offer, "_offerZoneRoot"));
        Assert.Same(coins, Get<Transform>(offer, "_offerNormalRow2Root").GetChild(0).GetChild(1).GetComponent<Image>().sprite);
        Assert.Same(zone, Get<Image>(offer, "_background").sprite);
        Assert.Same(badge, Get<Image>(offer, "_multipleValue").sprite);
        Assert.Equal("50", Get<ShopBuyButton>(offer, "_buyButton").Text.text);
    }

    [Fact]
    public void EachTickCountsDownAndANewPeriodBringsTheNextUsableCombo()
    {
        // Alex is owned from the start, so a combo selling him is of no use.
        ShopOfferCombo useless = Combo(5, Item(T.Hero, (int)PlayerType.Alex));
        Offers(new[] { Combo(5, Item(T.Coin, 100)), useless, Combo(5, Item(T.Gem, 5), Item(T.Coin, 9)) },
            useless, Combo(5, Item(T.Coin, 7)));
        // Two seconds of the 24-hour period are left when the button starts.
        GamePrefs.OfferTime = System.DateTime.Now.AddSeconds(-86398);

        ShopOfferButton offer = OfferButton();
        Pass(1f);
        Assert.Equal("00:00:01", TimeText(offer));
        Pass(1f);

        // When the period ends, the state is expected to become -1 and a new full period to start
        // from now.
        Assert.Equal(-1, GamePrefs.OfferState);
        Assert.True((System.DateTime.Now - GamePrefs.OfferTime.Value).TotalSeconds < 1);
        // The first period showed hard combo 0; the next skips the useless combo at 1 and lands on
        // 2, whose items read "5" and "9".
        Assert.Equal(2, GamePrefs.HardOfferIndex);
        Assert.Equal("24:00:00", TimeText(offer));
        Assert.Equal(new[] { "5", "9" }, Amounts(offer, "_offerNormalRow2Root"));

        // After a further full period, the hard list is used up (index 3 of 3), so the random list
        // is used, skipping the useless entry 0 and showing entry 1.
        Pass(86400f);
        Assert.Equal(3, GamePrefs.HardOfferIndex);
        Assert.Equal(1, GamePrefs.OfferIndex);
        Assert.Equal(new[] { "7" }, Amounts(offer, "_offerNormalRow2Root"));
    }

    [Fact]
    public void ConfirmedPurchaseGrantsTheItemsInTurnTheZoneLastThenGreysOut()
    {
        // Two costume combos, so the CostumeCombo item with value 1 refers to an existing entry.
        Set(ShopConfig.Instance.CostumeConfig, "_combos", new[] { new CostumeCombo(), new CostumeCombo() });
        // Zone is listed first but is expected to be granted last; Permanent is granted at once on
        // purchase.
        Offers(new[] { Combo(50, Item(T.Zone, 2), Item(T.Coin, 1000), Item(T.Gem, 20),
            Item(T.ShieldBooster, 3), Item(T.Star, 5), Item(T.CostumeCombo, 1), Item(T.Permanent, 0)) });
        // 60 gems against a price of 50, so the purchase can be paid and should leave 10.
        GamePrefs.Gem = 60;
        Shop();
        ShopOfferButton offer = OfferButton();
        // Clicking the offer opens the confirm popup, which is expected to hold a clone of the
        // offer with no buy button of its own.
        offer.GetComponent<Button>().onClick.Invoke();
        ConfirmPurchaseOfferPopup popup = Object.FindObjectsOfType<ConfirmPurchaseOfferPopup>().Single();
        Host.Frame(0.01f);
        Assert.Equal(new[] { "Offer(Clone)" }, Get<Transform>(popup, "_offerRoot").Cast<Transform>().Select(t => t.name));
        Assert.Empty(popup.GetComponentsInChildren<ShopOfferButton>().Single().GetComponentsInChildren<ShopBuyButton>());

        // Confirming sets the state to 1, takes the 50 gems and grants the permanent item at once;
        // coins still read 0 because the other items are granted one after another.
        Get<ShopBuyButton>(popup, "_buyButton").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, GamePrefs.OfferState);
        Assert.Equal(10, GamePrefs.Gem);
        Assert.True(GamePrefs.DoubleCoin);
        Assert.False(ShopMisc.Instance.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, GamePrefs.Coin);
        // The timeline traced: 1000 coins by 1.5 s, gems 10 + 20 = 30 a second later, then the
        // shield boosters with the Misc tab, and finally level 2, costume 1, the Costume tab and
        // zone 2 together.
        Host.Run(1.5f);
        Assert.Equal((1000, 10), (GamePrefs.Coin, GamePrefs.Gem));
        Host.Run(1f);
        Assert.Equal((30, 0), (GamePrefs.Gem, GamePrefs.GetBoosterCount(Booster.Shield)));
        Host.Run(1f);
        Assert.Equal((3, ShopManager.Tab.Misc, 1), (GamePrefs.GetBoosterCount(Booster.Shield), ShopManager.Instance.CurrentTab, PCInfo.Level));
        Assert.False(StageDataManager.IsZoneUnlocked(2));
        Host.Run(1f);
        Assert.Equal((2, true, ShopManager.Tab.Costume), (PCInfo.Level, GamePrefs.IsComboOwned(1), ShopManager.Instance.CurrentTab));
        Assert.True(StageDataManager.IsZoneUnlocked(2));
        Assert.Contains("Analytics: buy_hard_offer index=0", Host.Log);
        // Unity's overloaded == reports the destroyed popup as null.
        Assert.True(popup == null);

        ShopBuyButton buy = Get<ShopBuyButton>(offer, "_buyButton");
        // The bought offer keeps its place but greys out: "Purchased" on the button, the grey
        // material on its parts, and the clock hidden.
        Assert.Equal(("Purchased", _grey, _grey), (buy.Text.text, Get<Image>(offer, "_background").material, Get<Transform>(offer, "_offerNormalRow1Root").GetComponentInChildren<Image>().material));
        Assert.False(Get<Image>(offer, "_clockBG").gameObject.activeInHierarchy);
        // A second click on the bought offer is expected to show the notice instead of opening
        // another confirm popup.
        offer.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("A new offer is coming soon!", Object.FindObjectsOfType<UINotificationText>().Single().GetComponentInChildren<Text>().text);
        Assert.Empty(Object.FindObjectsOfType<ConfirmPurchaseOfferPopup>());
        Host.Run(2f);
        Assert.Empty(Object.FindObjectsOfType<UINotificationText>());
    }

    [Fact]
    public void FailedStorePurchaseChangesNothingAndTooFewGemsAreSolvedFirst()
    {
        // A store-priced combo; its product id links it to the IAPPurchased broadcast below.
        BuyData pack = new BuyData(BuyType.IAP, 0);
        Set(pack, "_productID", "offer_1");
        // There are no hard combos, so OfferIndex picks from the random list: 0 is the gem combo
        // and 1 is the IAP combo.
        Offers(new ShopOfferCombo[0], Combo(50, Item(T.Coin, 100)), new ShopOfferCombo(2, pack, Item(T.Coin, 100)));
        Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        GamePrefs.OfferIndex = 1;
        ShopOfferButton offer = OfferButton();
        // The first store attempt is expected to fail: it logs buy_offer_failed and leaves the
        // state and coins unchanged.
        offer.GetComponent<Button>().onClick.Invoke();
        Host.Frame(0.01f);
        Assert.Contains("Analytics: buy_offer_failed index=1", Host.Log);
        Assert.Equal((0, 0), (GamePrefs.OfferState, GamePrefs.Coin));
        offer.GetComponent<Button>().onClick.Invoke();
        // A purchase broadcast for the same product id grants the combo: state 1 and 100 coins.
        Messenger.Broadcast(EventID.IAPPurchased, "offer_1");
        Assert.Equal((1, 100), (GamePrefs.OfferState, GamePrefs.Coin));

        // Outside the shop the store's gem packs open; once they have paid the price, it is confirmed.
        GamePrefs.OfferState = 0;
        GamePrefs.OfferIndex = 0;
        offer = OfferButton();
        // With 0 gems against a price of 50, the gem-pack popup opens under the offer instead of
        // the confirm popup.
        offer.GetComponent<Button>().onClick.Invoke();
        PopupBehaviour packs = Object.FindObjectsOfType<PopupBehaviour>().Single();
        Assert.Same(offer.transform, packs.transform.parent);
        GamePrefs.Gem = 60;
        // Closing it with enough gems is expected to open the confirm popup within half a second.
        packs.Close();
        Host.Run(0.5f);
        Assert.Single(Object.FindObjectsOfType<ConfirmPurchaseOfferPopup>());
    }

    [Fact]
    public void BackgroundPurchaseGrantsTheCurrentComboAtOnce()
    {
        Offers(new[] { Combo(50, Item(T.Zone, 3), Item(T.Coin, 100), Item(T.Gem, 5), Item(T.DamageBooster, 2),
            Item(T.Star, 12), Item(T.CostumeCombo, 2), Item(T.Permanent, 3), Item(T.Hero, (int)PlayerType.Clex)) });

        // The static call works without any button in the scene and grants the current hard combo
        // at once, zone included.
        ShopOfferButton.ApplyOfferComboBackground();

        Assert.Equal((1, 100, 5, 2), (GamePrefs.OfferState, GamePrefs.Coin, GamePrefs.Gem, GamePrefs.GetBoosterCount(Booster.Damage)));
        Assert.Equal((3, 2), (PCInfo.Level, GamePrefs.PlayerStar));
        Assert.True(GamePrefs.IsComboOwned(2) && GamePrefs.FreeContinue && PlayerType.Clex.IsPurchased());
        // The Hero item both marks the hero as purchased and selects it as the current player
        // type.
        Assert.Equal(PlayerType.Clex, GamePrefs.PlayerType);
        Assert.True(StageDataManager.IsZoneUnlocked(3));
        Assert.Contains("Analytics: buy_hard_offer index=0", Host.Log);
    }
}
