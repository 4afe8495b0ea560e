using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The stage selection screen: the zones' pages with their stage buttons, and the highway below.
/// </summary>
public class StageSelection : SimpleSingleton<StageSelection>
{
    static readonly string GameScene = "Game";

    [SerializeField]
    private GameObject _ui;

    [SerializeField]
    private StageZoneButtons _zoneButtons;

    [SerializeField]
    private HorizontalScrollSnap _horizontalScrollSnap;

    [SerializeField]
    private StageSelectionHighway _highway;

    public StageZoneButtons ZoneButtons => _zoneButtons;

    public HorizontalScrollSnap HorizontalScrollSnap => _horizontalScrollSnap;

    private void Start()
    {
        _highway.Init();
        _highway.StartMove();
    }

    public void EnableUI(bool enable)
    {
        _ui.SetActive(enable);
    }

    /// <summary>
    /// The stage becomes the current one, and the game scene loads to play it.
    /// </summary>
    public static void PlayStage(int zone, int stage)
    {
        GamePrefs.CurrentZone = zone;
        GamePrefs.CurrentStage = stage;
        SceneManager.LoadScene(GameScene);
    }

    /// <summary>
    /// Called once, when the next level-up has been shown.
    /// </summary>
    public Callback OnCompleteLevelUp { get; set; }

    protected override void Awake()
    {
        base.Awake();
        Messenger.AddListener<int>(EventID.PlayerLevelChanged, OnPlayerLevelChanged);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger.RemoveListener<int>(EventID.PlayerLevelChanged, OnPlayerLevelChanged);
    }

    private void OnPlayerLevelChanged(int level)
    {
        Callback onComplete = OnCompleteLevelUp;
        OnCompleteLevelUp = null;
        onComplete.SafeInvoke();
    }

    /// <summary>
    /// Opens the zone's first stage and refreshes its button.
    /// </summary>
    public void UnlockZone(int zone, Callback onComplete)
    {
        StageDataManager.UnlockToStage(zone, 1);
        _zoneButtons.ReInitStageButton(zone, 1);
        onComplete.SafeInvoke();
    }
}
