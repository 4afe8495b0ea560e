/*
 * Runs one purchase button whose behaviour depends on the BuyData type. Coin and gem prices are
 * shown and recoloured when the balance changes, IAP prices come from Manager and follow store
 * events, video buys show a rewarded ad, and free buys succeed at once. Init must run first: it
 * drops the listeners of any earlier data, subscribes to the Messenger events for the new type,
 * and wires the click to Buy. Buy reports through the stored callback, and when coins or gems are
 * short it goes through SolveAffordable, which opens a popup and can retry Buy afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuyButton : MonoBehaviour
{
    static readonly string WatchAdsString = "Watch";

    [Header("UI Reference")]
    [SerializeField]
    Image _icon;

    [SerializeField]
    Text _text;

    /// <summary>
    /// An optional prefab shown while an IAP runs; when it is null, OnIAPStart falls back to the
    /// factory loading object.
    /// </summary>
    GameObject _pendingIAPObj;

    BuyData _buyData;
    /// <summary>
    /// Receives true when a purchase completes and false when it fails or is declined.
    /// </summary>
    Callback<bool> _buyCallback;

    /// <summary>
    /// The loading overlay instantiated by OnIAPStart and destroyed by OnIAPFinish.
    /// </summary>
    GameObject _loadingObj;
    /// <summary>
    /// The price text colour used while the balance is below the price.
    /// </summary>
    static readonly Color CantBuyColor = new Color(254/255f, 79/255f, 1/255f);

    public Callback<bool> BuyCallback
    {
        set
        {
            _buyCallback = value;
        }
    }

    public BuyData BuyData { get { return _buyData; } }

    public Text Text
    {
        get
        {
            return _text;
        }
    }

    public Image Icon
    {
        get
        {
            return _icon;
        }
    }
    public void Init(BuyData buyData, Callback<bool> buyCallback = null)
    {
        // Reuses the OnDestroy cleanup to remove the listeners added for the previous BuyData, so
        // a second Init on the same button leaves no stale handlers. On the first call _buyData is
        // null and this does nothing.
        OnDestroy();

        _buyData = buyData;
        _buyCallback = buyCallback;

        switch (_buyData.Type)
        {
            case BuyType.Coin:
                _icon.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconCoinPrice;
                _text.text = _buyData.Coin.ToPriceString();
                Messenger.AddListener<int>(EventID.CoinChanged, OnCoinChanged);
                // Runs the handler once so the price colour matches the current balance before any
                // change event arrives.
                OnCoinChanged(GamePrefs.Coin);
                break;
            case BuyType.IAP:
                // IAP buttons show only the price string, so the icon's whole parent container is
                // hidden rather than the icon alone.
                _icon.transform.parent.gameObject.SetActive(false);
                _text.text = Manager.GetPriceString(buyData.ProductID);
                // OnIAPInitialized rewrites the price text set just above, and IAPStart and
                // IAPFinish show and remove the loading overlay.
                Messenger.AddListener(EventID.IAPInitialized, OnIAPInitialized);
                Messenger.AddListener(EventID.IAPStart, OnIAPStart);
                Messenger.AddListener(EventID.IAPFinish, OnIAPFinish);
                break;
            case BuyType.Gem:
                _icon.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconGem;
                _text.text = _buyData.Gem.ToPriceString();
                Messenger.AddListener<int>(EventID.GemChanged, OnGemChanged);
                OnGemChanged(GamePrefs.Gem);
                break;
            case BuyType.Video:
                _icon.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconWatchAds;
                _text.text = WatchAdsString;
                break;
            // Free and any other type leave the icon and text as the prefab has them.
            default:

                break;
        }

        // Without a callback the click listeners are left untouched, so a caller that passes none
        // keeps the prefab's own onClick.
        if (_buyCallback != null)
        {
            GetComponent<Button>().onClick.RemoveAllListeners();
            GetComponent<Button>().onClick.AddListener(Buy);
        }
    }

    public void Buy()
    {
        switch (_buyData.Type)
        {
            case BuyType.IAP:
                // When offline, the IAP attempt stops here with a message and the callback is not
                // invoked.
                if (!Helper.IsOnline())
                {
                    MessagePopup.CreateMessage("No internet connection!", null);
                    return;
                }

                // Result listeners are added per attempt and removed in OnIAPFinish or OnDestroy;
                // the handlers compare the product ID with the one this button sells.
                Messenger.AddListener<string>(EventID.IAPPurchased, OnIAPSuccess);
                Messenger.AddListener<string>(EventID.IAPPurchaseFailed, OnIAPFail);
                Manager.BuyProduct(_buyData.ProductID);
                // Broadcast after the purchase request, so each subscribed IAP button, this one
                // included, shows its loading overlay.
                Messenger.Broadcast(EventID.IAPStart);
                break;
            case BuyType.Gem:
                // Example: with Gem 50 and a balance of 30 this check fails, so SolveAffordable
                // must cover the missing 20. If it reports success, Buy runs again and re-checks
                // the balance.
                if (GamePrefs.Gem >= _buyData.Gem)
                {
                    Manager.AddGemDirect(-_buyData.Gem);
                    _buyCallback.SafeInvoke(true);
                }
                else
                {
                    SolveAffordable(success =>
                {
                    if (success)
                        Buy();
                    else
                        _buyCallback.SafeInvoke(false);
                });
                }
                break;
            case BuyType.Coin:
                if (GamePrefs.Coin >= _buyData.Coin)
                {
                    Manager.AddCoinDirect(-_buyData.Coin);
                    _buyCallback.SafeInvoke(true);
                }
                else
                {
                    SolveAffordable(success =>
                {
                    if (success)
                        Buy();
                    else
                        _buyCallback.SafeInvoke(false);
                });
                }
                break;
            case BuyType.Free:
                // Free items succeed at once without spending anything.
                _buyCallback.SafeInvoke(true);
                break;
            case BuyType.Video:
                // Only a Rewarded result counts as success; every other result reports false.
                AdsManager.ShowRewardedVideo(result =>
                {
                    if (result == VideoAdsResult.Rewarded)
                        _buyCallback.SafeInvoke(true);
                    else
                        _buyCallback.SafeInvoke(false);
                }, false);
                break;
            default:
                break;
        }
    }

    public void SetIAPPendingObj(GameObject obj)
    {
        _pendingIAPObj = obj;
    }

    /// <summary>
    /// Defers to BuyData.CanBuy rather than comparing balances here.
    /// </summary>
    public bool IsAffordable()
    {
        return _buyData.CanBuy;
    }

    /// <summary>
    /// Calls onFinish(true) at once when the item is already affordable. For coins, if the gems
    /// converted at Configs.CoinsPerGem cover the shortfall, a conversion popup opens. Otherwise,
    /// while the shop exists, its buy-coin popup opens and onFinish gets false right away. Outside
    /// the shop, the IAP popup opens under the enclosing popup. Popups given a callback report
    /// CanBuy as re-evaluated when they finish.
    /// </summary>
    public void SolveAffordable(Callback<bool> onFinish)
    {
        if (_buyData.CanBuy)
        {
            onFinish.SafeInvoke(true);
            return;
        }

        // Types other than Coin and Gem match no case, so onFinish is not called for them.
        switch (_buyData.Type)
        {
            case BuyType.Coin:
                // Example: a price of 500 and a balance of 200 give coinNeed 300. If CoinsPerGem
                // were 10, a balance of 30 gems or more would lead to the conversion popup.
                int coinNeed = _buyData.Coin - GamePrefs.Coin;

                Callback callback = () =>
                {
                    onFinish.SafeInvoke(_buyData.CanBuy);
                };

                if (GamePrefs.Gem * Configs.CoinsPerGem >= coinNeed)
                {
                    MessagePopup.CreateBuyMissingCoin(coinNeed, GameManager.MainCanvas.transform, callback);
                }
                else if (SimpleSingleton<ShopManager>.Instance != null)
                {
                    Manager.ShowBuyCoinPopup(coinNeed);
                    // The shop popup gets no callback, so this attempt ends as a failure right
                    // away.
                    onFinish.SafeInvoke(false);
                }
                else
                {
                    Manager.ShowIAPPopup(GetParentPopup(transform), BuyType.Coin, callback);
                }

                break;
            case BuyType.Gem:
                // Gems have no conversion path: the shortfall goes straight to the buy-gem popup
                // in the shop, or to the IAP popup elsewhere.
                int needed = _buyData.Gem - GamePrefs.Gem;

                Callback callbackGem = () =>
                {
                    onFinish.SafeInvoke(_buyData.CanBuy);
                };

                if (SimpleSingleton<ShopManager>.Instance != null)
                {
                    Manager.ShowBuyGemPopup(needed);
                    onFinish.SafeInvoke(false);
                }
                else
                {
                    Manager.ShowIAPPopup(GetParentPopup(transform), BuyType.Gem, callbackGem);
                }

                break;
        }
    }

    /// <summary>
    /// Walks up the parents and returns the first one that has a PopupBehaviour, or the root when
    /// none has it. The starting transform itself is never checked.
    /// </summary>
    Transform GetParentPopup(Transform transform)
    {
        if (transform.parent == null)
            return transform;

        if (transform.parent.GetComponent<PopupBehaviour>() != null)
        {
            return transform.parent;
        }

        return GetParentPopup(transform.parent);
    }

    void OnIAPStart()
    {
        if (_pendingIAPObj != null)
        {
            // The overlay is created under the button's parent, so it covers the parent rather
            // than the button.
            _loadingObj = _pendingIAPObj.CreateLocal(transform.parent);
        }
        else
        {
            _loadingObj = SingletonScriptableObject<PrefabFactory>.Instance.ShopLoadingObj.CreateLocal(transform.parent);
            // Copies the parent's size so the overlay fills it, then centres the overlay and its
            // first child.
            _loadingObj.GetComponent<RectTransform>().sizeDelta = transform.parent.GetComponent<RectTransform>().sizeDelta;
            _loadingObj.transform.localPosition = Vector3.zero;
            _loadingObj.transform.GetChild(0).localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Removes the overlay and the per-attempt result listeners added in Buy. The IAP lifecycle
    /// listeners stay until OnDestroy.
    /// </summary>
    void OnIAPFinish()
    {
        if (_loadingObj != null)
            Destroy(_loadingObj);

        Messenger.RemoveListener<string>(EventID.IAPPurchased, OnIAPSuccess);
        Messenger.RemoveListener<string>(EventID.IAPPurchaseFailed, OnIAPFail);
    }

    void OnIAPInitialized()
    {
        _text.text = Manager.GetPriceString(_buyData.ProductID);
    }

    void OnIAPSuccess(string productID)
    {
        // IAPPurchased is broadcast for any product, so only events for this button's product
        // reach the callback.
        if (productID == _buyData.ProductID)
        {
            _buyCallback.SafeInvoke(true);
        }
    }

    void OnIAPFail(string productID)
    {
        if (productID == _buyData.ProductID)
        {
            _buyCallback.SafeInvoke(false);
        }
    }

    void OnCoinChanged(int coin)
    {
        // The event's value is ignored and GamePrefs.Coin is read instead; OnGemChanged does the
        // same with gems.
        if (_buyData.Coin <= GamePrefs.Coin)
            _text.color = Color.white;
        else
            _text.color = CantBuyColor;
    }

    void OnGemChanged(int gem)
    {
        if (_buyData.Gem <= GamePrefs.Gem)
            _text.color = Color.white;
        else
            _text.color = CantBuyColor;
    }

    /// <summary>
    /// Also called from Init. It switches on the current BuyData type, so only that type's
    /// listeners are removed, and Video or Free buttons have none.
    /// </summary>
    void OnDestroy()
    {
        if (_buyData == null)
            return;

        switch (_buyData.Type)
        {
            case BuyType.Coin:
                Messenger.RemoveListener<int>(EventID.CoinChanged, OnCoinChanged);
                break;
            case BuyType.Gem:
                Messenger.RemoveListener<int>(EventID.GemChanged, OnGemChanged);
                break;
            case BuyType.IAP:
                Messenger.RemoveListener<string>(EventID.IAPPurchased, OnIAPSuccess);
                Messenger.RemoveListener<string>(EventID.IAPPurchaseFailed, OnIAPFail);
                Messenger.RemoveListener(EventID.IAPInitialized, OnIAPInitialized);
                Messenger.RemoveListener(EventID.IAPStart, OnIAPStart);
                Messenger.RemoveListener(EventID.IAPFinish, OnIAPFinish);
                break;
        }
    }
}
