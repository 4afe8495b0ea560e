using UnityEngine;

/// <summary>
/// The main scene's start: it sits on the root canvas and starts the player's config.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The root UI canvas. Popups and the shop cursor open on it.
    /// </summary>
    public static Canvas MainCanvas { get; private set; }

    public static bool EnableBoosterDamage { get; set; }

    public static bool EnableBoosterMana { get; set; }

    public static bool EnableBoosterShield { get; set; }

    public static bool BoosterEquipped => EnableBoosterDamage || EnableBoosterMana || EnableBoosterShield;

    public static void ResetBoosters()
    {
        EnableBoosterDamage = false;
        EnableBoosterMana = false;
        EnableBoosterShield = false;
    }

    private void Awake()
    {
        MainCanvas = GetComponent<Canvas>();
        PlayerConfig.Instance.Init();
        PlayerConfig.Instance.UpdateConfig();
    }
}
