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
}
