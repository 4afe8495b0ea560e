/*
 * Tests the shop's price buttons, the popups they open and the small shop animations. The
 * constructor places sprite and prefab factories as resources, so that buttons and popups created
 * at runtime find their icons and prefabs. Helpers build a ShopBuyButton inside a sized panel of a
 * dialog on the main canvas, click it, and collect each result the button reports. Subscriptions
 * are counted through Messenger's private listener table, and spawned popups are found by name
 * prefix. The tests cover price display, paying, buying a coin shortfall with gems, store
 * purchases and the pop, pulse, cursor and notification tweens.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopBuyTests : GameTest
{
    private readonly SpriteFactory _sprites;

    public ShopBuyTests()
    {
        _sprites = ScriptableObject.CreateInstance<SpriteFactory>();
        // Each icon sprite is named after its field and kept on _sprites, so the tests can compare
        // instances with Assert.Same.
        foreach (string icon in new[] { "_iconCoinPrice", "_iconGem", "_iconWatchAds", "_iconNotification", "_iconUpgradable" })
        {
            Set(_sprites, icon, Host.CreateSprite(icon, 32, 32));
        }
        Host.PlaceResource("SpriteFactory", _sprites);

        PrefabFactory prefabs = ScriptableObject.CreateInstance<PrefabFactory>();
        Set(prefabs, "_buyCoinPopup", Prefab("BuyCoin", typeof(PopupBehaviour)));
        Set(prefabs, "_buyGemPopup", Prefab("BuyGem", typeof(PopupBehaviour)));
        GameObject message = Prefab("Message", typeof(MessagePopup));
        Set(message.GetComponent<MessagePopup>(), "_txtMessage", Child(message, "Text", typeof(Text)).GetComponent<Text>());
        Set(message.GetComponent<MessagePopup>(), "_btnOk", Child(message, "Ok", typeof(Button)).GetComponent<Button>());
        Set(prefabs, "_messagePopup", message);
        GameObject missing = Prefab("MissingCoin", typeof(BuyMissingCoinPopup));
        Set(missing.GetComponent<BuyMissingCoinPopup>(), "_txtMissingCoin", Child(missing, "Text", typeof(Text)).GetComponent<Text>());
        Set(missing.GetComponent<BuyMissingCoinPopup>(), "_buyButton", BuyButton(missing));
        Set(missing.GetComponent<BuyMissingCoinPopup>(), "_btnClose", Child(missing, "Close", typeof(Button)).GetComponent<Button>());
        Set(prefabs, "_buyMissingCoinPopup", missing);
        GameObject loading = Prefab("Loading", typeof(RectTransform));
        // The spinner starts off-centre at (5, 5), so the loading test can see it placed back at
        // the origin.
        Child(loading, "Spinner").transform.localPosition = new Vector3(5, 5, 0);
        Set(prefabs, "_shopLoadingObj", loading);
        GameObject cursor = Prefab("Cursor");
        // The cursor prefab starts at (3, 4), so the cursor test can see it placed at the origin
        // of its target.
        cursor.transform.localPosition = new Vector3(3, 4, 0);
        Set(prefabs, "_shopCursorObj", cursor);
        Host.PlaceResource("PrefabFactory", prefabs);

        MainCanvas();
    }

    private static ShopBuyButton BuyButton(GameObject parent)
    {
        // The Icon sits under an IconBox child; the store test checks that IconBox is hidden.
        GameObject go = Child(parent, "Buy", typeof(Button), typeof(ShopBuyButton));
        ShopBuyButton button = go.GetComponent<ShopBuyButton>();
        Set(button, "_icon", Child(Child(go, "IconBox"), "Icon", typeof(Image)).GetComponent<Image>());
        Set(button, "_text", Child(go, "Text", typeof(Text)).GetComponent<Text>());
        return button;
    }

    // A price button in a panel of a dialog on the main canvas.
    private static ShopBuyButton ButtonInDialog()
    {
        // The panel is sized 300 × 100, so the loading overlay can be seen taking the same size.
        GameObject dialog = Child(GameManager.MainCanvas.gameObject, "Dialog", typeof(PopupBehaviour));
        GameObject panel = Child(dialog, "Panel", typeof(RectTransform));
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
        return BuyButton(panel);
    }

    private static List<bool> Click(ShopBuyButton button, BuyData price)
    {
        // Init gets results.Add as its callback, so the list records every result the button
        // reports, in order.
        List<bool> results = new List<bool>();
        button.Init(price, results.Add);
        button.GetComponent<Button>().onClick.Invoke();
        return results;
    }

    private static int Listeners(EventID id)
    {
        // Reads Messenger's private static Listeners table and counts the delegates for the id; an
        // id with no entry counts as 0.
        IDictionary all = (IDictionary)typeof(Messenger).GetField("Listeners", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        return all.Contains(id) ? ((System.Delegate)all[id]).GetInvocationList().Length : 0;
    }

    private static T[] Open<T>(string name) where T : Component
    {
        // Matches by prefix because spawned copies carry more than the prefab name in their names.
        return Object.FindObjectsOfType<T>().Where(p => p.name.StartsWith(name)).ToArray();
    }

    [Fact]
    public void PriceButtonShowsItsPriceAndWhetherItIsAffordable()
    {
        // Init runs twice with the same price, yet only one CoinChanged listener exists
        // afterwards.
        ShopBuyButton button = ButtonInDialog();
        GamePrefs.Coin = 1500;
        GamePrefs.Gem = 3;
        List<bool> results = new List<bool>();
        button.Init(new BuyData(BuyType.Coin, 1200), results.Add);
        button.Init(new BuyData(BuyType.Coin, 1200), results.Add);
        Assert.Same(_sprites.IconCoinPrice, button.Icon.sprite);
        // 1200 is shown with a group separator, "1,200".
        Assert.Equal("1,200", button.Text.text);
        Assert.Equal(Color.white, button.Text.color);
        Assert.Equal(1, Listeners(EventID.CoinChanged));
        // The click pays 1200 of 1500; the 300 left is below the price, so the text turns to the
        // colour (254, 79, 1).
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { true }, results);
        Assert.Equal(new Color(254 / 255f, 79 / 255f, 1 / 255f), button.Text.color);

        // 3 gems against a price of 5 is unaffordable; after AddGemDirect(2) the 5 gems make it
        // white again, and the coin listener is gone.
        button.Init(new BuyData(BuyType.Gem, 5));
        Assert.Same(_sprites.IconGem, button.Icon.sprite);
        Assert.Equal("5", button.Text.text);
        Assert.NotEqual(Color.white, button.Text.color);
        Manager.AddGemDirect(2);
        Assert.Equal(Color.white, button.Text.color);
        Assert.Equal(0, Listeners(EventID.CoinChanged));

        // A video price shows "Watch" and also drops the gem listener.
        button.Init(new BuyData(BuyType.Video, 0));
        Assert.Same(_sprites.IconWatchAds, button.Icon.sprite);
        Assert.Equal("Watch", button.Text.text);
        Assert.Equal(0, Listeners(EventID.GemChanged));
    }

    [Theory]
    [InlineData(BuyType.Coin, 180, 300)]
    [InlineData(BuyType.Gem, 300, 180)]
    [InlineData(BuyType.Free, 300, 300)]
    [InlineData(BuyType.Video, 300, 300)]
    public void AffordablePriceIsPaidAtOnce(BuyType type, int coins, int gems)
    {
        // With 300 of each and a price of 120, a coin price leaves 180 coins and a gem price 180
        // gems; Free and Video spend nothing.
        GamePrefs.Coin = 300;
        GamePrefs.Gem = 300;

        ShopBuyButton button = ButtonInDialog();
        Assert.Equal(new[] { true }, Click(button, new BuyData(type, 120)));
        Assert.Equal(coins, GamePrefs.Coin);
        Assert.Equal(gems, GamePrefs.Gem);

        // Still affordable: solving it reports success once and opens no popup.
        List<bool> solved = new List<bool>();
        // Only the dialog is open afterwards, so no popup was added.
        button.SolveAffordable(solved.Add);
        Assert.Equal(new[] { true }, solved);
        Assert.Single(Object.FindObjectsOfType<PopupBehaviour>());
    }

    [Fact]
    public void TooFewCoinsAreBoughtWithGemsAndThenThePurchaseIsMade()
    {
        // 80 coins against 100 leaves a shortfall of 20; buying it costs 2 of the 5 gems, and 80 +
        // 20 − 100 leaves 0 coins.
        GamePrefs.Coin = 80;
        GamePrefs.Gem = 5;
        List<bool> results = Click(ButtonInDialog(), new BuyData(BuyType.Coin, 100));
        BuyMissingCoinPopup popup = Open<BuyMissingCoinPopup>("MissingCoin").Single();
        Assert.Equal("20", Get<Text>(popup, "_txtMissingCoin").text);
        Assert.Empty(results);

        // The popup's buy button becomes clickable only after its delay, so the test waits 0.5 s
        // first.
        Host.Run(0.5f);
        Get<ShopBuyButton>(popup, "_buyButton").GetComponent<Button>().onClick.Invoke();
        Host.Run(0.5f);

        Assert.Equal(new[] { true }, results);
        Assert.Equal(0, GamePrefs.Coin);
        Assert.Equal(3, GamePrefs.Gem);
        Assert.Empty(Open<BuyMissingCoinPopup>("MissingCoin"));
    }

    [Theory]
    [InlineData(BuyType.Coin, true, "BuyCoin")]
    [InlineData(BuyType.Coin, false, "BuyCoin")]
    [InlineData(BuyType.Gem, true, "BuyGem")]
    [InlineData(BuyType.Gem, false, "BuyGem")]
    public void TooLittleMoneyOpensTheShopPopupOrTheStorePopup(BuyType type, bool inShop, string popupName)
    {
        // A ShopManager in the scene changes where the popup opens and when the false result
        // arrives.
        if (inShop)
        {
            new GameObject("Shop", typeof(ShopManager));
        }
        ShopBuyButton button = ButtonInDialog();
        List<bool> results = Click(button, new BuyData(type, 100));
        PopupBehaviour popup = Open<PopupBehaviour>(popupName).Single();

        if (inShop)
        {
            Assert.Equal(new[] { false }, results);
            Assert.Same(GameManager.MainCanvas.transform, popup.transform.parent);
            return;
        }
        // Outside the shop the popup opens in the dialog, two levels above the button, and false
        // is reported only once it has closed.
        Assert.Same(button.transform.parent.parent, popup.transform.parent);
        Assert.Empty(results);
        popup.Close();
        Host.Run(0.5f);
        Assert.Equal(new[] { false }, results);
    }

    [Fact]
    public void StorePurchaseNeedsTheNetworkAndFailsUnpaid()
    {
        ShopBuyButton button = ButtonInDialog();
        BuyData pack = new BuyData(BuyType.IAP, 0);
        // The product id is written by reflection.
        Set(pack, "_productID", "gems_50");
        List<bool> results = Click(button, pack);
        // Without a connection only a message opens, and no purchase listener is added.
        MessagePopup message = Open<MessagePopup>("Message").Single();
        Assert.Equal("No internet connection!", Get<Text>(message, "_txtMessage").text);
        Assert.Equal(0, Listeners(EventID.IAPPurchased) + Listeners(EventID.IAPPurchaseFailed));
        Assert.False(button.Icon.transform.parent.gameObject.activeSelf);
        Get<Button>(message, "_btnOk").onClick.Invoke();
        Host.Run(0.5f);
        Assert.Empty(Open<MessagePopup>("Message"));

        // With a connection the click shows the loading overlay; a purchase event for another
        // product leaves the result empty.
        Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        button.GetComponent<Button>().onClick.Invoke();
        Messenger.Broadcast(EventID.IAPPurchased, "coins_100");
        RectTransform loading = Open<RectTransform>("Loading").Single();
        Assert.Same(button.transform.parent, loading.parent);
        Assert.Equal(new Vector2(300, 100), loading.sizeDelta);
        Assert.Equal(Vector3.zero, loading.GetChild(0).localPosition);
        Assert.Empty(results);

        // One frame later the purchase reports false, the overlay is gone and both purchase
        // listeners are removed.
        Host.Frame(0.1f);
        Assert.Equal(new[] { false }, results);
        Assert.Empty(Open<RectTransform>("Loading"));
        Assert.Equal(0, Listeners(EventID.IAPPurchased) + Listeners(EventID.IAPPurchaseFailed));
    }

    [Fact]
    public void MissingCoinPopupSellsTheShortfallForGemsOnceShown()
    {
        bool closed = false;
        // Opens the popup directly for a 25-coin shortfall, which is priced at 3 gems.
        BuyMissingCoinPopup.Create(25, () => closed = true);
        BuyMissingCoinPopup popup = Open<BuyMissingCoinPopup>("MissingCoin").Single();
        Button buy = Get<ShopBuyButton>(popup, "_buyButton").GetComponent<Button>();
        Assert.Equal("25", Get<Text>(popup, "_txtMissingCoin").text);
        Assert.Equal("3", buy.GetComponent<ShopBuyButton>().Text.text);
        Assert.False(buy.interactable);
        // The buy button is disabled when shown and clickable after 0.5 s.
        Host.Run(0.5f);
        Assert.True(buy.interactable);

        // 2 gems are fewer than the 3 asked, so nothing is bought and the popup stays open.
        GamePrefs.Gem = 2;
        buy.onClick.Invoke();
        Host.Run(0.5f);
        Assert.Equal(0, GamePrefs.Coin);
        Assert.Equal(2, GamePrefs.Gem);
        Assert.False(closed);

        // With 5 gems, 3 are paid for 25 coins; the popup closes within 0.5 s, calls back and is
        // destroyed.
        GamePrefs.Gem = 5;
        buy.onClick.Invoke();
        Assert.Equal(25, GamePrefs.Coin);
        Assert.Equal(2, GamePrefs.Gem);
        Host.Run(0.5f);
        Assert.True(closed);
        Assert.True(popup == null);
    }

    [Fact]
    public void ShopButtonPopsInAfterItsGridDelay()
    {
        // With delay 6 the scale holds at 0.7 through 0.2 s of 0.01 s steps, has grown by 0.23 s
        // and reaches 1.
        ShopBaseButton button = new GameObject("Item", typeof(ShopBaseButton)).GetComponent<ShopBaseButton>();
        button.SetShowDelay(6);
        button.PlayShow();
        Host.Run(0.2f, 0.01f);
        Assert.Equal(0.7f, button.transform.localScale.x, 4);
        Host.Run(0.03f, 0.01f);
        Assert.True(button.transform.localScale.x > 0.7f);
        Host.Run(0.6f);
        Assert.Equal(1f, button.transform.localScale.x, 4);
    }

    [Fact]
    public void FreeMarkPulsesUntilDestroyed()
    {
        // The mark grows to 1.1 by 0.3 s, is back at 1 by 0.6 s, and reaches 1.1 again at 3.9 s.
        GameObject mark = new GameObject("Free", typeof(ShopFreeObj));
        Host.Run(0.3f);
        Assert.Equal(1.1f, mark.transform.localScale.x, 3);
        Host.Run(0.3f);
        Assert.Equal(1f, mark.transform.localScale.x, 3);
        Host.Run(3.3f);
        Assert.Equal(1.1f, mark.transform.localScale.x, 3);

        // The pulse tween is kept before destroying, so the test can check that it was killed
        // along with the object.
        Tween pulse = Get<Tween>(mark.GetComponent<ShopFreeObj>(), "_tween");
        Object.Destroy(mark);
        Host.Frame(0.1f);
        Assert.False(pulse.IsActive());
    }

    [Fact]
    public void CursorFocusesOneTargetAtATime()
    {
        // The label starts at y 5; focusing raises it to 25 and scales the target to 1.05 within
        // 0.75 s.
        Transform first = new GameObject("First").transform;
        Transform label = Child(first.gameObject, "Label").transform;
        label.localPosition = new Vector3(0, 5, 0);
        Transform second = new GameObject("Second").transform;

        ShopCursorObj.FocusTo(first, label);
        Transform cursor = first.GetChild(0);
        Assert.StartsWith("Cursor", cursor.name);
        Assert.Equal(Vector3.zero, cursor.localPosition);
        Host.Run(0.75f);
        Assert.Equal(1.05f, first.localScale.x, 4);
        Assert.Equal(25f, label.localPosition.y, 3);
        Host.Run(0.3f);

        // Refocusing moves the same cursor, restores the first target's scale and label, and
        // leaves a target without a label where it is.
        ShopCursorObj.FocusTo(second);
        Assert.Same(second, cursor.parent);
        Assert.Equal(1f, first.localScale.x);
        Assert.Equal(5f, label.localPosition.y);
        Host.Run(1f);
        Assert.Equal(5f, label.localPosition.y);
        Assert.Equal(1.05f, second.localScale.x, 4);

        // Unfocus hides the cursor and returns the current target to scale 1.
        ShopCursorObj.Unfocus();
        Assert.False(cursor.gameObject.activeSelf);
        Assert.Equal(1f, second.localScale.x);
    }

    [Fact]
    public void NotificationPulsesOrFloatsRechecksAndClearsOnClick()
    {
        // A new unlock shows the notification sprite and makes the icon pulse.
        GamePrefs.NewUnlockShop = true;
        GameObject shop = new GameObject("Shop", typeof(Button));
        GameObject icon = Child(shop, "Notice", typeof(Image), typeof(ShopNotificationIcon));
        Host.Run(0.75f);
        Assert.Same(_sprites.IconNotification, icon.GetComponent<Image>().sprite);

        // A recheck mid-pulse pulses from the icon's own size again.
        Messenger.Broadcast(EventID.PlayerLevelChanged, 2);
        // The recheck restarts the pulse from the icon's own size, so over one second the largest
        // scale is 1.2 and does not build up.
        float largest = 0f;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame(1f / 60f);
            largest = Mathf.Max(largest, icon.transform.localScale.x);
        }
        Assert.Equal(1.2f, largest, 3);

        // An upgrade alone shows the upgradable sprite; the icon keeps scale 1 and floats up to y
        // 10 within 0.5 s.
        GamePrefs.NewUnlockShop = false;
        GamePrefs.NewUpgradeShop = true;
        Messenger.Broadcast(EventID.PlayerLevelChanged, 3);
        Host.Run(0.5f);
        Assert.Same(_sprites.IconUpgradable, icon.GetComponent<Image>().sprite);
        Assert.Equal(1f, icon.transform.localScale.x);
        Assert.Equal(10f, icon.transform.localPosition.y, 3);

        // Clicking the shop button clears both flags and hides the icon, and a later recheck
        // leaves it hidden.
        shop.GetComponent<Button>().onClick.Invoke();
        Assert.False(GamePrefs.NewUnlockShop || GamePrefs.NewUpgradeShop);
        Assert.False(icon.activeSelf);
        Messenger.Broadcast(EventID.PlayerLevelChanged, 4);
        Assert.False(icon.activeSelf);
    }
}
