using UnityEngine;

public class PrefabFactory : SingletonScriptableObject<PrefabFactory>
{
    [SerializeField]
    private GameObject _shopLoadingObj;

    [SerializeField]
    private GameObject _buyMissingCoinPopup;

    [SerializeField]
    private GameObject _shopCursorObj;

    [SerializeField]
    private GameObject _messagePopup;

    [SerializeField]
    private GameObject _buyCoinPopup;

    [SerializeField]
    private GameObject _buyGemPopup;

    public GameObject ShopLoadingObj { get { return _shopLoadingObj; } }

    public GameObject BuyMissingCoinPopup { get { return _buyMissingCoinPopup; } }

    public GameObject ShopCursorObj { get { return _shopCursorObj; } }

    public GameObject MessagePopup { get { return _messagePopup; } }

    /// <summary>
    /// The shop's coin packs, bought in the store.
    /// </summary>
    public GameObject BuyCoinPopup { get { return _buyCoinPopup; } }

    /// <summary>
    /// The shop's gem packs, bought in the store.
    /// </summary>
    public GameObject BuyGemPopup { get { return _buyGemPopup; } }

    [SerializeField]
    private GameObject _obstacle;

    // One visual prefab per ObstacleType, in the enum's order.
    [SerializeField]
    private GameObject[] _obstacles = new GameObject[0];

    public GameObject Obstacle { get { return _obstacle; } }

    public GameObject GetObstacle(ObstacleType type)
    {
        return _obstacles[(int)type];
    }

    /// <summary>
    /// One enemy prefab for each EnemyType, in the enum's order.
    /// </summary>
    [SerializeField]
    private GameObject[] _enemies;

    public GameObject GetEnemy(EnemyType type)
    {
        return _enemies[(int)type];
    }

    /// <summary>
    /// One preview character for each PlayerType, in the enum's order.
    /// </summary>
    [SerializeField]
    private GameObject[] _previewCharacters = new GameObject[3];

    public GameObject PreviewCharacters(PlayerType type)
    {
        return _previewCharacters[(int)type];
    }

    [SerializeField]
    private GameObject _shopInGameSoldOut;

    [SerializeField]
    private GameObject _shopActionButton;

    [SerializeField]
    private GameObject _shopBuyButton;

    [SerializeField]
    private GameObject _shopInspectorStats;

    [SerializeField]
    private GameObject _shopLevelKnob;

    /// <summary>
    /// A label in place of a price, with its text in a child.
    /// </summary>
    public GameObject ShopInGameSoldOut { get { return _shopInGameSoldOut; } }

    /// <summary>
    /// A button with its text in a child.
    /// </summary>
    public GameObject ShopActionButton { get { return _shopActionButton; } }

    public GameObject ShopBuyButton { get { return _shopBuyButton; } }

    public GameObject ShopInspectorStats { get { return _shopInspectorStats; } }

    /// <summary>
    /// One dot of a skill's level bar, an Image.
    /// </summary>
    public GameObject ShopLevelKnob { get { return _shopLevelKnob; } }

    [SerializeField]
    private GameObject _boosterButton;

    [SerializeField]
    private GameObject _stageMenu;

    [SerializeField]
    private GameObject _stageInfoItem;

    [SerializeField]
    private GameObject _confirmPopup;

    public GameObject BoosterButton { get { return _boosterButton; } }

    public GameObject StageMenu { get { return _stageMenu; } }

    public GameObject StageInfoItem { get { return _stageInfoItem; } }

    /// <summary>
    /// A MessagePopup with a title, an icon and a No button beside its Ok.
    /// </summary>
    public GameObject ConfirmPopup { get { return _confirmPopup; } }

    [SerializeField]
    private GameObject _shopOfferNormal;

    [SerializeField]
    private GameObject _shopOfferCostume;

    [SerializeField]
    private GameObject _shopOfferBooster;

    [SerializeField]
    private GameObject _shopOfferZone;

    [SerializeField]
    private GameObject _uiNotificationText;

    [SerializeField]
    private GameObject _confirmPurchaseOfferPopup;

    /// <summary>
    /// An offer item: its icon on child 1 and its amount in a Text.
    /// </summary>
    public GameObject ShopOfferNormal { get { return _shopOfferNormal; } }

    public GameObject ShopOfferCostume { get { return _shopOfferCostume; } }

    /// <summary>
    /// A ShopBoosterIcon.
    /// </summary>
    public GameObject ShopOfferBooster { get { return _shopOfferBooster; } }

    public GameObject ShopOfferZone { get { return _shopOfferZone; } }

    public GameObject UINotificationText { get { return _uiNotificationText; } }

    public GameObject ConfirmPurchaseOfferPopup { get { return _confirmPurchaseOfferPopup; } }

    [SerializeField]
    private GameObject _previewButton;

    [SerializeField]
    private GameObject _previewLevelDot;

    /// <summary>
    /// A control button of the skill preview, a PreviewButton.
    /// </summary>
    public GameObject PreviewButton { get { return _previewButton; } }

    /// <summary>
    /// One dot of the skill preview's level row, an Image.
    /// </summary>
    public GameObject PreviewLevelDot { get { return _previewLevelDot; } }
}
