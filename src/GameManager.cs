using UnityEngine;

public static class GameManager
{
    /// <summary>
    /// The root UI canvas, which the scene that holds it sets. Popups and the shop cursor open on it.
    /// </summary>
    public static Canvas MainCanvas { get; set; }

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
}
