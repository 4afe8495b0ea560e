using UnityEngine;

/// <summary>
/// The game's money, its shop popups and its way into the store.
/// </summary>
public static class Manager
{
    public static void AddCoinDirect(int delta)
    {
        GamePrefs.Coin += delta;
        Messenger.Broadcast(EventID.CoinChanged, GamePrefs.Coin);
    }

    public static void AddGemDirect(int delta)
    {
        GamePrefs.Gem += delta;
        Messenger.Broadcast(EventID.GemChanged, GamePrefs.Gem);
    }

    public static string GetPriceString(string productId)
    {
        return IAPStore.GetPriceString(productId);
    }

    /// <summary>
    /// The store answers later with IAPPurchased or IAPPurchaseFailed for the product, then IAPFinish.
    /// </summary>
    public static void BuyProduct(string productId)
    {
        IAPStore.BuyProduct(productId);
    }

    public static void ShowBuyCoinPopup(int needed)
    {
        ShowIAPPopup(GameManager.MainCanvas.transform, BuyType.Coin, null);
    }

    public static void ShowBuyGemPopup(int needed)
    {
        ShowIAPPopup(GameManager.MainCanvas.transform, BuyType.Gem, null);
    }

    /// <summary>
    /// Opens the store packs of the currency over the given popup.
    /// </summary>
    public static void ShowIAPPopup(Transform parentPopup, BuyType currency, Callback onClosed)
    {
        GameObject prefab = currency == BuyType.Gem ? SingletonScriptableObject<PrefabFactory>.Instance.BuyGemPopup : SingletonScriptableObject<PrefabFactory>.Instance.BuyCoinPopup;
        PopupHelper.Open<PopupBehaviour>(prefab, parentPopup).OnClosed += onClosed;
    }

    /// <summary>
    /// A continue from a checkpoint, with the coins it cost (0 when paid with an ad).
    /// </summary>
    public static void LogEventBuyCheckpoint(int coin)
    {
        Analytics.LogEvent("buy_checkpoint", "coin", coin);
    }

    public static void LogEventBuyOffer(int offerIndex, bool success)
    {
        Analytics.LogEvent(success ? "buy_offer" : "buy_offer_failed", "index", offerIndex);
    }

    public static void LogEventBuyHardOffer(int hardIndex, bool success)
    {
        Analytics.LogEvent(success ? "buy_hard_offer" : "buy_hard_offer_failed", "index", hardIndex);
    }

    // The ...Pos forms are the grants of a shop item at worldPos; nothing on the screens counts
    // the money or boosters for an effect to fly to, so they add at once.
    public static void AddCoinPos(int amount, Vector3 worldPos)
    {
        AddCoinDirect(amount);
    }

    public static void AddGemPos(int amount, Vector3 worldPos)
    {
        AddGemDirect(amount);
    }

    public static void AddBoosterPos(int amount, Booster type, Vector3 worldPos)
    {
        AddBoosterDirect(amount, type);
    }

    public static void AddBoosterDirect(int amount, Booster type)
    {
        GamePrefs.SetBoosterCount(type, GamePrefs.GetBoosterCount(type) + amount);
    }
}
