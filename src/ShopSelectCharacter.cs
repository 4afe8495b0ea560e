/*
 * Runs the shop's character carousel. Awake spawns one preview per character on a ring under
 * _circleRoot, and rotating the ring brings the chosen one to the ring's bottom. LateUpdate keeps
 * each preview upright and scales and tints it by world z. After each switch, OnSwitchComplete
 * rebuilds the action button (a Selected label, a Select button or a ShopBuyButton) and raises
 * OnSwitchCharacter. Selecting or buying writes GamePrefs.PlayerType and raises OnSelectCharacter.
 * The carousel is hidden by zero scale while any popup is open or another tab is active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopSelectCharacter : SimpleSingleton<ShopSelectCharacter>
{
    private static readonly string SelectText = "Select";
    private static readonly string SelectedText = "Selected";

    /// <summary>
    /// Preview scales: Max at the lowest depth in _scaleRangeZ and Min at the highest, which maps
    /// world z onto this range.
    /// </summary>
    [MinMaxRange(0, 500)]
    [SerializeField]
    RangedFloat _scaleRange;

    [MinMaxRange(-300, 300)]
    [SerializeField]
    RangedFloat _scaleRangeZ;

    [SerializeField]
    Color _maxDepthColor;

    [SerializeField]
    Button _btnRight;

    [SerializeField]
    Button _btnLeft;

    [SerializeField]
    Transform _circleRoot;

    [Header("UI Reference")]
    [SerializeField]
    Transform _buttonRoot;

    [SerializeField]
    float CharacterSpread = 100;

    [SerializeField]
    float RotateSpeed = 800;

    public event Callback<int> OnSwitchCharacter;
    public event Callback<int> OnSelectCharacter;

    /// <summary>
    /// Stays within 0..NumCharacter-1 and is cast straight to PlayerType.
    /// </summary>
    int _currentIndex = 0;
    public int CharacterIndex { get { return _currentIndex; } }

    Transform[] _characters;
    ColorComponent[] _characterColorComponents;
    PlayerSkinComponent _alexSkinComponent;
    
    Tween _switchCharacterTween;
    Tween _alexTintScale;
    Tween _focusBuyTween;

    protected override void Awake()
    {
        base.Awake();

        // The ShopManager singleton must already exist when this Awake runs.
        SimpleSingleton<ShopManager>.Instance.OnSwitchTab += OnSwitchTab;

        _characters = new Transform[Configs.NumCharacter];
        _characterColorComponents = new ColorComponent[Configs.NumCharacter];

        // Example with 4 characters: the step is -90, so character 1 sits 90 degrees from straight
        // down. A ring rotation of +90 brings it back down, which is why SwitchCharacter aims at
        // 360/N * index.
        float angleStep = -360.0f / Configs.NumCharacter;
        for (int i = 0; i < Configs.NumCharacter; ++i)
        {
            var character = SingletonScriptableObject<PrefabFactory>.Instance.PreviewCharacters((PlayerType)i).Create(_circleRoot).transform;

            var pos = Quaternion.Euler(0, 0, angleStep * i) * Vector3.down * CharacterSpread;
            character.localPosition = pos;

            _characterColorComponents[i] = new ColorComponent();
            _characterColorComponents[i].Construct(character);

            EffectManager.ProsessMaskEffectSpriteRenderer(character.gameObject);

            _characters[i] = character;
        }

        _alexSkinComponent = _characters[0].GetComponent<PlayerSkinComponent>();

        // The right button steps to the previous index and the left to the next, each wrapping at
        // the ends and clearing any focused shop item.
        _btnRight.onClick.AddListener(() =>
        {
            SwitchCharacter(-1, OnSwitchComplete);
            SimpleSingleton<ShopManager>.Instance.UnfocusItem();
        });

        _btnLeft.onClick.AddListener(() =>
        {
            SwitchCharacter(1, OnSwitchComplete);
            SimpleSingleton<ShopManager>.Instance.UnfocusItem();
        });

        FixCharacterRotationAndScale();
        UpdateButtonUI();

        InitTween();
    }

    void Start()
    {
        // _currentIndex is still 0, so this turns straight to the saved character. OnClickSelect
        // then saves that same index and builds the button before the turn ends. If the saved type
        // is 0, the switch does nothing and OnClickSelect alone builds the UI.
        SwitchCharacter((int)GamePrefs.PlayerType, OnSwitchComplete);
        OnClickSelect();
    }

    void InitTween()
    {
        // A paused pulse of character 0 up to 5% above the largest scale and back. Auto-kill is
        // off so PreviewAlexTintScale can replay it.
        _alexTintScale = _characters[0].DOScale(_scaleRange.Max * 1.05f, 0.1f)
            .SetEase(Ease.Linear)
            .SetLoops(2, LoopType.Yoyo)
            .SetAutoKill(false)
            .Pause();

        // The looping pulse of the action button; UpdateButtonUI plays it only while a buy button
        // is shown.
        _focusBuyTween = _buttonRoot.DOScale(Vector3.one * 1.15f, 0.25f).SetLoops(-1, LoopType.Yoyo);
    }

    void SwitchCharacter(int deltaIndex, Callback onSwitchComplete)
    {
        // A zero delta returns before the running tween is killed or onSwitchComplete is called.
        if (deltaIndex == 0)
            return;

        _switchCharacterTween.SafeKill();

        // Callers pass a target minus the current index, so the sum already lies in range. The
        // wrap serves the one-step buttons; for example, 0 - 1 becomes NumCharacter - 1.
        _currentIndex += deltaIndex;
        if (_currentIndex >= Configs.NumCharacter)
            _currentIndex = 0;
        else if (_currentIndex < 0)
            _currentIndex = Configs.NumCharacter - 1;

        // The target is chosen so the ring turns in the direction of deltaIndex. Example with 4
        // characters: going from index 3 (270 degrees) to index 0 with +1 gives midAngle 0.
        // Because 270 > 0, it becomes 360, so the ring turns 90 degrees forward instead of 270
        // back.
        float midAngle = (360f / Configs.NumCharacter) * _currentIndex;
        float beforeAngle = _circleRoot.eulerAngles.z;
        if (deltaIndex > 0 && beforeAngle > midAngle)
            midAngle += 360;
        else if (deltaIndex < 0 && beforeAngle < midAngle)
            midAngle -= 360;

        // Keeps the angular speed constant; for example, 90 degrees at RotateSpeed 800 takes about
        // 0.11 seconds.
        float duration = Mathf.Abs(midAngle - beforeAngle) / RotateSpeed;

        _switchCharacterTween = DOTween.To(
            x =>
            {
                // Only z is tweened; x and y are read back on each step, so any tilt of the ring
                // is kept.
                _circleRoot.eulerAngles = new Vector3(_circleRoot.eulerAngles.x, _circleRoot.eulerAngles.y, x);
            },
            _circleRoot.eulerAngles.z, midAngle, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
           {
               onSwitchComplete.Invoke();
           });
    }

    void LateUpdate()
    {
        // Runs every frame, so the carousel reappears as soon as no popup remains.
        if (PopupBehaviour.PopupCount > 0)
            Hide();
        else
            Show();

        FixCharacterRotationAndScale();
    }

    void FixCharacterRotationAndScale()
    {
        for (int i = 0; i < Configs.NumCharacter; ++i)
        {
            // InverseLerp clamps the result to 0..1: z at or below _scaleRangeZ.Min gives full
            // size and white, and z at or above Max gives Min size and _maxDepthColor.
            var range = Mathf.InverseLerp(_scaleRangeZ.Min, _scaleRangeZ.Max, _characters[i].position.z);

            // Cancels the ring's rotation so each preview stays upright while its position orbits.
            _characters[i].rotation = Quaternion.identity;
            // Alex keeps the scale of his pulse while it plays.
            if (i != 0 || !_alexTintScale.IsPlaying())
                _characters[i].SetScaleXY(Mathf.Lerp(_scaleRange.Max, _scaleRange.Min, range));
            var c = Color.Lerp(Color.white, _maxDepthColor, range);
            _characterColorComponents[i].Color = c;
        }
    }

    void OnSwitchTab(ShopManager.Tab tab)
    {
        if (tab == ShopManager.Tab.Character)
        {
            OnShow();
        }
        else
        {
            OnHide();
        }
    }

    void OnSwitchComplete()
    {
        UpdateButtonUI();
        InspectHero();
        OnSwitchCharacter.SafeInvoke(_currentIndex);

    }

    /// <summary>
    /// Does the same as OnSwitchComplete but leaves the inspector alone; FocusBackToAlex uses it.
    /// </summary>
    void OnSwitchCompleteWithoutInspect()
    {
        UpdateButtonUI();
        OnSwitchCharacter.SafeInvoke(_currentIndex);
    }

    void OnClickSelect()
    {
        GamePrefs.PlayerType = (PlayerType)_currentIndex;
        SimpleSingleton<ShopManager>.Instance.UnfocusItem();
        OnSelectCharacter.SafeInvoke(_currentIndex);
        OnSwitchComplete();
    }

    /// <summary>
    /// Result from the ShopBuyButton. On success it marks the current character purchased and
    /// selects it, and the rebuilt button then shows Selected.
    /// </summary>
    void OnClickBuy(bool success)
    {
        if (!success)
            return;

        var type = (PlayerType)_currentIndex;
        type.SetPurchased(true);

        GamePrefs.PlayerType = type;

        OnSelectCharacter.SafeInvoke(_currentIndex);
        OnSwitchComplete();
    }

    void OnHide()
    {
        // Disabling stops LateUpdate, which would otherwise restore the scale on the next frame
        // when no popup is open.
        enabled = false;
        Hide();
    }

    void OnShow()
    {
        enabled = true;
        Show();
        // Turns the ring back to the saved character in case another one was left in front.
        SwitchCharacter((int)GamePrefs.PlayerType - _currentIndex, OnSwitchComplete);
    }

    void Show()
    {
        transform.SetScaleXY(1);
    }

    void Hide()
    {
        transform.SetScaleXY(0);
    }

    public void SwitchCharacter(PlayerType type)
    {
        SwitchCharacter((int)type - _currentIndex, OnSwitchComplete);
    }

    public void PreviewAlexCostume(int hatIndex = -1, int shirtIndex = -1)
    {
        // A negative index means the saved hat or shirt is used.
        _alexSkinComponent.ApplyHatSkin(hatIndex >= 0 ? hatIndex : GamePrefs.PlayerHatIndex);
        _alexSkinComponent.ApplyShirtSkin(shirtIndex >= 0 ? shirtIndex : GamePrefs.PlayerShirtIndex);
    }

    public void PreviewAlexTintScale()
    {
        // Restart then Play replays the pulse from the start, even in mid-play.
        _alexTintScale.Restart();
        _alexTintScale.Play();
    }

    public void FocusBackToAlex()
    {
        SwitchCharacter(-_currentIndex, OnSwitchCompleteWithoutInspect);
    }

    public void SelectAlex()
    {
        GamePrefs.PlayerType = PlayerType.Alex;
        // Events and the UI refresh only when character 0 is already in front; otherwise only the
        // saved type changes.
        if (_currentIndex == 0)
        {
            OnSelectCharacter.SafeInvoke(_currentIndex);
            OnSwitchComplete();
        }
    }

    /// <summary>
    /// Unlike OnClickBuy, this neither turns the ring nor rebuilds the button.
    /// </summary>
    public void BuyCharacter(PlayerType type)
    {
        type.SetPurchased(true);
        GamePrefs.PlayerType = type;
        OnSelectCharacter.SafeInvoke((int)type);
    }

    void UpdateButtonUI()
    {
        // Restart then Pause returns the button root to its original scale before its children are
        // replaced.
        _focusBuyTween.Restart();
        _focusBuyTween.Pause();
        _buttonRoot.DestroyChildren();
        // The saved character gets a Selected label, an owned one a Select button, and an unowned
        // one a ShopBuyButton with its price and the pulse.
        if (_currentIndex == (int)GamePrefs.PlayerType)
        {
            var soldOutObj = SingletonScriptableObject<PrefabFactory>.Instance.ShopInGameSoldOut.Create(_buttonRoot).transform;
            soldOutObj.GetComponentInChildren<Text>().text = SelectedText;
            soldOutObj.localPosition = Vector3.zero;
        }
        else
        {

            var type = (PlayerType)_currentIndex;
            if (type.IsPurchased())
            {
                var selectObj = SingletonScriptableObject<PrefabFactory>.Instance.ShopActionButton.Create(_buttonRoot).transform;
                selectObj.GetComponentInChildren<Text>().text = SelectText;
                selectObj.localPosition = Vector3.zero;
                selectObj.GetComponent<Button>().onClick.AddListener(OnClickSelect);
            }
            else
            {
                var buyObj = SingletonScriptableObject<PrefabFactory>.Instance.ShopBuyButton.Create(_buttonRoot).transform;
                buyObj.localPosition = Vector3.zero;
                buyObj.GetComponent<ShopBuyButton>().Init(SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetCharacterBuyData(type), OnClickBuy);
                _focusBuyTween.Play();
            }
        }
    }

    void InspectHero()
    {
        ShopManager.Inspector.InspectCostumeNone();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // All three tweens are killed here, since _alexTintScale has auto-kill turned off.
        _alexTintScale.SafeKill();
        _switchCharacterTween.SafeKill();
        _focusBuyTween.SafeKill();
    }
}
