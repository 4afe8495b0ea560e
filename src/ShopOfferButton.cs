/*
 * Shows one timed shop offer combo, buys it and grants its contents. Each offer period starts at
 * GamePrefs.OfferTime and lasts DailyRewardSec. When a period runs out, UpdateOffer resets the
 * purchase state, moves to the next hard combo, draws a random combo and rebuilds the button. Hard
 * combos take priority over random ones until the hard list runs out. A UIClock tick counts the
 * time down. A successful purchase sets OfferState to 1, grants the items one after another and
 * redraws the button as purchased. A static path grants the current combo with no UI.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopOfferButton : ShopBaseButton
{
    [SerializeField]
    private Image _clockBG;
    [SerializeField]
    private Image _background;
    [SerializeField]
    private Image _multipleValue;
    [SerializeField]
    private Transform _offerNormalRow1Root;
    [SerializeField]
    private Transform _offerNormalRow2Root;
    [SerializeField]
    private Transform _offerZoneRoot;
    [SerializeField]
    private GameObject _countDownRoot;
    [SerializeField]
    private ShopBuyButton _buyButton;
    [SerializeField]
    private GameObject _pendingIAPObj;

    /// <summary>
    /// Found under _countDownRoot in Awake; UpdateTimeText writes to it.
    /// </summary>
    private Text _txtCountDown;
    private Button _button;

    /// <summary>
    /// Time left in the current period, in whole seconds; OnTick lowers it by one second per tick.
    /// </summary>
    private TimeSpan _remainTime;

    /// <summary>
    /// The combo on show; ApplyOfferCombo may reorder its ShopOffers array in place.
    /// </summary>
    private ShopOfferCombo _offer;

    private ShopMiscConfig _config { get { return SingletonScriptableObject<ShopConfig>.Instance.MiscConfig; } }

    /// <summary>
    /// Sets up _button and _txtCountDown and subscribes to the clock and click; Start's UpdateOffer
    /// uses both references.
    /// </summary>
    private void Awake()
    {
        _button = GetComponent<Button>();
        _txtCountDown = _countDownRoot.GetComponentInChildren<Text>();

        _countDownRoot.GetComponentInChildren<UIClock>().OnTick += OnTick;
        _button.onClick.AddListener(OnClick);
    }

    private void Start()
    {
        UpdateOffer();
    }

    private void UpdateOffer()
    {
        // Time since the period began; zero when no start has been recorded yet.
        TimeSpan elapsedTime = GamePrefs.OfferTime.HasValue ? DateTime.Now.Subtract(GamePrefs.OfferTime.Value) : TimeSpan.Zero;
        // That full period starts now.
        GamePrefs.OfferTime = GamePrefs.OfferTime ?? DateTime.Now;
        // Example: DailyRewardSec 86400 and elapsed 3600.4s give 82799.6s, which rounds to 82800s.
        _remainTime = TimeSpan.FromSeconds(_config.DailyRewardSec).Subtract(elapsedTime);
        _remainTime = TimeSpan.FromSeconds(Mathf.Round((float)_remainTime.TotalSeconds));
        // Replaces a stored index outside OfferCombos with a random valid one.
        GamePrefs.OfferIndex = FixOfferComboIndex();

        // Expired: a new period starts now, OfferState -1 marks it unpurchased, the hard index
        // moves on and a random combo is chosen. The recursive call then builds from the fresh
        // period with its elapsed time near zero.
        if (_remainTime.TotalSeconds <= 0f)
        {
            GamePrefs.OfferTime = DateTime.Now;
            GamePrefs.OfferState = -1;
            GamePrefs.HardOfferIndex = NextHardOfferComboIndex();
            GamePrefs.OfferIndex = GetRandomOfferComboIndex();
            UpdateOffer();
            return;
        }

        // A hard combo, while one is still in range, wins over the random one.
        int hardOfferIndex = GetHardOfferComboIndex();
        if (hardOfferIndex >= 0)
        {
            _offer = _config.HardOfferCombos[hardOfferIndex];
        }
        else
        {
            _offer = _config.OfferCombos[GamePrefs.OfferIndex];
        }

        ConstructOfferCombo(_offer);

        _buyButton.Init(_offer.BuyData, null);
        _buyButton.SetIAPPendingObj(_pendingIAPObj);
        // Every child Image gets the disabled material once purchased, and none otherwise.
        transform.TraverseComponentsInChildren<Image>(img =>
        {
            img.material = GamePrefs.OfferState > 0 ? SingletonScriptableObject<MaterialFactory>.Instance.UIDisabled : null;
        });

        // A positive OfferState means this period's combo is already bought.
        if (GamePrefs.OfferState > 0)
        {
            _buyButton.Text.text = "Purchased";
            _buyButton.Text.color = Color.white;
            _buyButton.Icon.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconTick;
            _buyButton.Icon.material = null;
            _buyButton.Icon.transform.parent.SetShow();
            ResetTimeText();
        }
        else
        {
            // A new period shows the clock again that a purchase hid.
            _clockBG.transform.parent.SetShow();
            UpdateTimeText();
        }
    }

    private void ConstructOfferCombo(ShopOfferCombo offerCombo)
    {
        // Clears the previous combo's UI and hides every root; CreateOfferUI shows only the roots
        // it fills.
        _offerZoneRoot.DestroyChildren();
        _offerNormalRow1Root.DestroyChildren();
        _offerNormalRow2Root.DestroyChildren();

        _offerZoneRoot.SetShow(false);
        _offerNormalRow1Root.SetShow(false);
        _offerNormalRow2Root.SetShow(false);

        _background.sprite = SingletonScriptableObject<SpriteFactory>.Instance.OfferBGNormal(offerCombo.MultipleValue);
        _clockBG.sprite = SingletonScriptableObject<SpriteFactory>.Instance.OfferClockBG(offerCombo.MultipleValue);
        _multipleValue.sprite = SingletonScriptableObject<SpriteFactory>.Instance.OfferMultipleIcon(offerCombo.MultipleValue);
        // The multiplier badge is hidden when SpriteFactory has no icon for this value.
        _multipleValue.gameObject.SetActive(_multipleValue.sprite != null);

        for (int i = 0; i < offerCombo.ShopOffers.Length; ++i)
        {
            CreateOfferUI(offerCombo.ShopOffers[i]);
        }
    }

    private void CreateOfferUI(ShopOffer offer)
    {
        GameObject offerPrefab = SingletonScriptableObject<PrefabFactory>.Instance.ShopOfferNormal;
        // Row 2 fills first, until it holds two children, then row 1 takes the rest. Example: with
        // four plain offers, the first two go to row 2 and the last two to row 1.
        Transform offerRoot = _offerNormalRow2Root.childCount >= 2 ? _offerNormalRow1Root : _offerNormalRow2Root;
        offerRoot.SetShow();
        Sprite offerIcon = null;

        switch (offer.Type)
        {
            case ShopOfferType.Coin:
                offerIcon = SingletonScriptableObject<SpriteFactory>.Instance.GetCoinPackIcon(offer.Value);
                break;
            case ShopOfferType.Gem:
                offerIcon = SingletonScriptableObject<SpriteFactory>.Instance.GetGemPackIcon(offer.Value);
                break;
            case ShopOfferType.Star:
                offerIcon = SingletonScriptableObject<SpriteFactory>.Instance.GetStarPackIcon(offer.Value);
                break;
            case ShopOfferType.CostumeCombo:
                offerPrefab = SingletonScriptableObject<PrefabFactory>.Instance.ShopOfferCostume;
                offerIcon = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.Combos[offer.Value].ComboIcon;
                break;
            // The booster cases fall through. Each sets the icon only if an earlier case left it
            // null, so a damage offer keeps the damage icon. All three use the booster prefab and
            // return before the shared code below.
            case ShopOfferType.DamageBooster:
                offerIcon = SingletonScriptableObject<SpriteFactory>.Instance.IconBooster(Booster.Damage);
                goto case ShopOfferType.ManaBooster;
            case ShopOfferType.ManaBooster:
                offerIcon = offerIcon == null ? SingletonScriptableObject<SpriteFactory>.Instance.IconBooster(Booster.Mana) : offerIcon;
                goto case ShopOfferType.ShieldBooster;
            case ShopOfferType.ShieldBooster:
                offerIcon = offerIcon == null ? SingletonScriptableObject<SpriteFactory>.Instance.IconBooster(Booster.Shield) : offerIcon;
                offerPrefab = SingletonScriptableObject<PrefabFactory>.Instance.ShopOfferBooster;
                GameObject boosterIconObj = offerPrefab.Create(offerRoot);
                boosterIconObj.GetComponent<ShopBoosterIcon>().Construct(offerIcon, offer.Value);
                return;
            // Zone offers go to their own root and replace the background and clock sprites that
            // ConstructOfferCombo chose.
            case ShopOfferType.Zone:
                offerPrefab = SingletonScriptableObject<PrefabFactory>.Instance.ShopOfferZone;
                offerIcon = SingletonScriptableObject<SpriteFactory>.Instance.ZoneIcon(offer.Value);
                offerRoot = _offerZoneRoot;
                offerRoot.SetShow();
                _background.sprite = SingletonScriptableObject<SpriteFactory>.Instance.OfferBGZones(offer.Value);
                _clockBG.sprite = SingletonScriptableObject<SpriteFactory>.Instance.OfferClockBackgroundZone;
                break;
            case ShopOfferType.Permanent:
                offerIcon = SingletonScriptableObject<SpriteFactory>.Instance.GetPermanentIcon(offer.Value);
                break;
            // Without an icon, the shared code below widens the item to 260 and makes all its
            // images transparent, so the hero background carries the visual.
            case ShopOfferType.Hero:
                offerIcon = null;
                _background.sprite = SingletonScriptableObject<SpriteFactory>.Instance.OfferHero((PlayerType)offer.Value);
                break;
        }

        if (offerPrefab != null)
        {
            GameObject offerObj = offerPrefab.Create(offerRoot);

            if (offerIcon != null)
            {
                // The prefab's second child holds the icon Image.
                offerObj.transform.GetChild(1).GetComponent<Image>().sprite = offerIcon;
            }
            else
            {
                offerObj.GetComponent<RectTransform>().SetUIWidth(260f);

                Image[] preIconImages = offerObj.GetComponentsInChildren<Image>();
                for (int i = 0; i < preIconImages.Length; ++i)
                {
                    preIconImages[i].color = Color.clear;
                }
            }

            // A count label is written only for these kinds.
            switch (offer.Type)
            {
                case ShopOfferType.Coin:
                case ShopOfferType.Gem:
                case ShopOfferType.Star:
                case ShopOfferType.DamageBooster:
                case ShopOfferType.ManaBooster:
                case ShopOfferType.ShieldBooster:
                    offerObj.GetComponentInChildren<Text>().text = offer.Value.ToPriceString();
                    break;
            }
        }
    }

    /// <summary>
    /// Flow: a purchased combo only shows a notice. An unaffordable one asks SolveAffordable and
    /// confirms only if that succeeds. An IAP goes straight to the store with OnBuy as its callback
    /// and no confirm popup. Anything else opens the confirm popup.
    /// </summary>
    private void OnClick()
    {
        if (GamePrefs.OfferState > 0)
        {
            UINotificationText.Create(Configs.TextNewOfferComingSoon);
            return;
        }

        if (!_buyButton.IsAffordable())
        {
            _buyButton.SolveAffordable(ok =>
            {
                if (ok)
                {
                    ConfirmPurchase();
                }
            });
        }
        else if (_buyButton.BuyData.Type == BuyType.IAP)
        {
            _buyButton.BuyCallback = OnBuy;
            _buyButton.Buy();
        }
        else
        {
            ConfirmPurchase();
        }
    }

    private void ConfirmPurchase()
    {
        ConfirmPurchaseOfferPopup.Create(gameObject, _offer.BuyData, OnBuy);
    }

    /// <summary>
    /// The time is subtracted on every tick, even while a popup is open, so the countdown stays
    /// accurate. Only the refresh waits, and an expiry during a popup is handled on the first tick
    /// with no popup open.
    /// </summary>
    private void OnTick()
    {
        _remainTime = _remainTime.Subtract(TimeSpan.FromSeconds(1));

        if (PopupBehaviour.PopupCount > 0)
        {
            return;
        }

        if (_remainTime.TotalSeconds <= 0f)
        {
            UpdateOffer();
        }
        else if (GamePrefs.OfferState <= 0)
        {
            UpdateTimeText();
        }
    }

    /// <summary>
    /// Failure only logs. Success marks the period purchased, grants the items and redraws.
    /// </summary>
    private void OnBuy(bool success)
    {
        LogBuyOffer(success);

        if (success)
        {
            GamePrefs.OfferState = 1;
            ApplyOfferCombo();
            UpdateOffer();
        }
    }

    /// <summary>
    /// Swaps the first Zone offer to the end, so its unlock runs after every other grant. This
    /// reorders the ShopOffers array held by the config.
    /// </summary>
    private void ApplyOfferCombo()
    {
        for (int i = 0; i < _offer.ShopOffers.Length; ++i)
        {
            if (_offer.ShopOffers[i].Type == ShopOfferType.Zone)
            {
                ShopOffer swapValue = _offer.ShopOffers[i];
                _offer.ShopOffers[i] = _offer.ShopOffers[_offer.ShopOffers.Length - 1];
                _offer.ShopOffers[_offer.ShopOffers.Length - 1] = swapValue;
                break;
            }
        }

        ApplyOfferComboContinuous(0);
    }

    /// <summary>
    /// Grants one offer, then recurses from that offer's completion callback. The chain stops once
    /// the index passes the last offer.
    /// </summary>
    private void ApplyOfferComboContinuous(int offerIndex)
    {
        if (offerIndex >= _offer.ShopOffers.Length)
        {
            return;
        }

        ApplyOffer(_offer.ShopOffers[offerIndex], () =>
        {
            ApplyOfferComboContinuous(offerIndex + 1);
        });
    }

    /// <summary>
    /// Grants the current combo straight to saved data, with no animation or instance. It marks the
    /// period purchased and picks the combo by the same hard-first rule as UpdateOffer.
    /// </summary>
    public static void ApplyOfferComboBackground()
    {
        LogBuyOffer(true);

        ShopOfferCombo offer ;
        ShopMiscConfig config = SingletonScriptableObject<ShopConfig>.Instance.MiscConfig;
        GamePrefs.OfferState = 1;

        int hardOfferIndex = GetHardOfferComboIndex();
        if (hardOfferIndex >= 0)
        {
            offer = config.HardOfferCombos[hardOfferIndex];
        }
        else
        {
            offer = config.OfferCombos[GamePrefs.OfferIndex];
        }

        for (int i = 0; i < offer.ShopOffers.Length; ++i)
        {
            ApplyOfferBackground(offer.ShopOffers[i]);
        }
    }

    private void ApplyOffer(ShopOffer offer, Callback onComplete)
    {
        // Delay before the next grant, for kinds that finish at once.
        float duration = 1f;

        switch (offer.Type)
        {
            case ShopOfferType.Coin:
                Manager.AddCoinPos(offer.Value, transform.position);
                break;
            case ShopOfferType.Gem:
                Manager.AddGemPos(offer.Value, transform.position);
                break;
            case ShopOfferType.DamageBooster:
                SimpleSingleton<ShopManager>.Instance.SwitchTab(ShopManager.Tab.Misc);
                Manager.AddBoosterPos(offer.Value, Booster.Damage, transform.position);
                break;
            case ShopOfferType.ManaBooster:
                SimpleSingleton<ShopManager>.Instance.SwitchTab(ShopManager.Tab.Misc);
                Manager.AddBoosterPos(offer.Value, Booster.Mana, transform.position);
                break;
            case ShopOfferType.ShieldBooster:
                SimpleSingleton<ShopManager>.Instance.SwitchTab(ShopManager.Tab.Misc);
                Manager.AddBoosterPos(offer.Value, Booster.Shield, transform.position);
                break;
            // The level-up flow is given onComplete and runs it if this star grant raises the
            // level. Otherwise the handler is cleared and the usual delay follows.
            case ShopOfferType.Star:
                int preLevel = PCInfo.Level;
                StageSelection.Instance.OnCompleteLevelUp = onComplete;
                PCInfo.AddStar(offer.Value);
                if (preLevel != PCInfo.Level)
                {
                    return;
                }

                StageSelection.Instance.OnCompleteLevelUp = null;
                break;
            case ShopOfferType.CostumeCombo:
                // Costume and zone grants pass onComplete to their own flows and skip the delay.
                ShopManager.ShopCostume.FocusAndBuyCostume(ShopCostume.Type.Combo, (CostumeType)offer.Value, onComplete);
                return;
            case ShopOfferType.Zone:
                StageSelection.Instance.UnlockZone(offer.Value, onComplete);
                return;
            case ShopOfferType.Permanent:
                ((Permanent)offer.Value).SetValue(true);
                ShopManager.ShopMisc.RefreshPermanentGroup();
                break;
            case ShopOfferType.Hero:
                ShopManager.SelectCharacter.BuyCharacter((PlayerType)offer.Value);
                SimpleSingleton<ShopManager>.Instance.SwitchTab(ShopManager.Tab.Costume);
                break;
            default:
                Debug.LogFormat("Undefined {0}:{1}", typeof(ShopOfferType).ToString(), offer.Type);
                break;
        }

        DOVirtual.DelayedCall(duration, () =>
        {
            onComplete.SafeInvoke();
        });
    }

    private static void ApplyOfferBackground(ShopOffer offer)
    {
        switch (offer.Type)
        {
            case ShopOfferType.Coin:
                Manager.AddCoinDirect(offer.Value);
                break;
            case ShopOfferType.Gem:
                Manager.AddGemDirect(offer.Value);
                break;
            case ShopOfferType.DamageBooster:
                Manager.AddBoosterDirect(offer.Value, Booster.Damage);
                break;
            case ShopOfferType.ManaBooster:
                Manager.AddBoosterDirect(offer.Value, Booster.Mana);
                break;
            case ShopOfferType.ShieldBooster:
                Manager.AddBoosterDirect(offer.Value, Booster.Shield);
                break;
            case ShopOfferType.Star:
                PCInfo.AddStar(offer.Value);
                break;
            case ShopOfferType.CostumeCombo:
                // One combo index buys both the hat and the shirt.
                GamePrefs.PurchaseHat(offer.Value);
                GamePrefs.PurchaseShirt(offer.Value);
                break;
            case ShopOfferType.Zone:
                // Unlocks up to stage 1 of the given zone.
                StageDataManager.UnlockToStage(offer.Value, 1);
                break;
            case ShopOfferType.Permanent:
                ((Permanent)offer.Value).SetValue(true);
                break;
            case ShopOfferType.Hero:
                ((PlayerType)offer.Value).SetPurchased(true);
                GamePrefs.PlayerType = (PlayerType)offer.Value;
                break;
            default:
                Debug.LogFormat("Undefined {0}:{1}", typeof(ShopOfferType).ToString(), offer.Type);
                break;
        }
    }

    private static bool IsOfferComboOK(ShopOfferCombo offerCombo)
    {
        for (int i = 0; i < offerCombo.ShopOffers.Length; ++i)
        {
            if (!IsOfferOK(offerCombo.ShopOffers[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Tells whether an offer is still worth showing, meaning the player doesn't already have it or
    /// can't use it.
    /// </summary>
    private static bool IsOfferOK(ShopOffer offer)
    {
        switch (offer.Type)
        {
            case ShopOfferType.Coin:
            case ShopOfferType.Gem:
            case ShopOfferType.DamageBooster:
            case ShopOfferType.ShieldBooster:
                return true;
            case ShopOfferType.ManaBooster:
                return Configs.IsSkillUnlockUse(GamePrefs.SpecialSkillLevel);
            case ShopOfferType.Star:
                return !PCInfo.IsMaxLevel;
            case ShopOfferType.CostumeCombo:
                return !GamePrefs.IsComboOwned(offer.Value);
            case ShopOfferType.Zone:
                // Example: value 3 qualifies only if zone 3 stage 1 is locked and zone 2 stage 1
                // is unlocked.
                return !StageDataManager.GetStageData(offer.Value, 1).IsUnlocked && StageDataManager.GetStageData(offer.Value - 1, 1).IsUnlocked;
            case ShopOfferType.Permanent:
                return !((Permanent)offer.Value).GetValue();
            case ShopOfferType.Hero:
                return !((PlayerType)offer.Value).IsPurchased();
            default:
                Debug.LogFormat("Undefined {0}:{1}", typeof(ShopOfferType).ToString(), offer.Type);
                return false;
        }
    }

    private void UpdateTimeText()
    {
        _txtCountDown.text = ((float)_remainTime.TotalSeconds).ToShortTimeString();
    }

    private void ResetTimeText()
    {
        _clockBG.transform.parent.SetShow(false);
    }

    /// <summary>
    /// Tries every combo in a shuffled order and returns the first valid one. If none is valid, it
    /// returns a random index anyway.
    /// </summary>
    private int GetRandomOfferComboIndex()
    {
        List<int> randomIndices = new List<int>();

        for (int i = 0; i < _config.OfferCombos.Length; ++i)
        {
            randomIndices.Add(i);
        }

        randomIndices.Shuffle();

        for (int i = 0; i < randomIndices.Count; ++i)
        {
            int offerIndex = randomIndices[i];

            if (IsOfferComboOK(_config.OfferCombos[offerIndex]))
            {
                return offerIndex;
            }
        }

        return UnityEngine.Random.Range(0, _config.OfferCombos.Length);
    }

    /// <summary>
    /// Also saves the replacement index, so later reads see it.
    /// </summary>
    private int FixOfferComboIndex()
    {
        if (GamePrefs.OfferIndex < 0 || GamePrefs.OfferIndex >= _config.OfferCombos.Length)
        {
            GamePrefs.OfferIndex = GetRandomOfferComboIndex();
        }

        return GamePrefs.OfferIndex;
    }

    /// <summary>
    /// Returns -1 when there are no hard combos or the stored index is past the end. A negative
    /// stored index is saved as 0.
    /// </summary>
    private static int GetHardOfferComboIndex()
    {
        ShopMiscConfig config = SingletonScriptableObject<ShopConfig>.Instance.MiscConfig;

        if (config.HardOfferCombos == null || GamePrefs.HardOfferIndex >= config.HardOfferCombos.Length)
        {
            return -1;
        }

        if (GamePrefs.HardOfferIndex < 0)
        {
            GamePrefs.HardOfferIndex = 0;
        }

        return GamePrefs.HardOfferIndex;
    }

    /// <summary>
    /// Finds the next valid hard combo after the current one. It returns Length when none is left,
    /// and from then on GetHardOfferComboIndex gives -1. A null list or a negative stored index
    /// gives 0.
    /// </summary>
    private int NextHardOfferComboIndex()
    {
        if (_config.HardOfferCombos == null || GamePrefs.HardOfferIndex < 0)
        {
            return 0;
        }

        for (int i = GamePrefs.HardOfferIndex + 1; i < _config.HardOfferCombos.Length; ++i)
        {
            if (IsOfferComboOK(_config.HardOfferCombos[i]))
            {
                return i;
            }
        }

        return _config.HardOfferCombos.Length;
    }

    /// <summary>
    /// Removes the buy button and the clock's container object.
    /// </summary>
    public void SwitchToConfirmUI()
    {
        Destroy(_buyButton.gameObject);
        Destroy(_clockBG.transform.parent.gameObject);
    }

    /// <summary>
    /// Logs against the combo on show, picked by the same hard-first rule.
    /// </summary>
    private static void LogBuyOffer(bool success)
    {
        int hardOfferIndex = GetHardOfferComboIndex();
        if (hardOfferIndex >= 0)
        {
            Manager.LogEventBuyHardOffer(hardOfferIndex, success);
        }
        else
        {
            Manager.LogEventBuyOffer(GamePrefs.OfferIndex, success);
        }
    }
}
