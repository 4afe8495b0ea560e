/// <summary>
/// Game-wide constants.
/// </summary>
public static class Configs
{
    public static readonly float TileWidth = 1f;
    public static readonly float TileHeight = 1f;

    public static readonly int DoubleJumpMaxLevel = 3;
    public static readonly int HoldThrowMaxLevel = 3;
    public static readonly int SpecialSkillMaxLevel = 5;

    public static readonly string TextInspectDoubleCoinTitle = "Double Coins";
    public static readonly string TextInspectDoubleCoinContent = "Doubles the coins you collect in every stage.";
    public static readonly string TextInspectRemoveEnforceAdsTitle = "No Ads";
    public static readonly string TextInspectRemoveEnforceAdsContent = "Removes the ads shown between stages.";
    public static readonly string TextInspectRemoveAdsChestTitle = "Free Chests";
    public static readonly string TextInspectRemoveAdsChestContent = "Opens chests without watching a video.";
    public static readonly string TextInspectFreeCheckpointTitle = "Free Checkpoints";
    public static readonly string TextInspectFreeCheckpointContent = "Continues from a checkpoint for free.";

    public static readonly int CoinsPerGem = 10;

    public static readonly int RunAttackMaxLevel = 3;

    /// <summary>
    /// The hits of the ground combo at a level: as many as the bullet table has for it.
    /// </summary>
    public static int GetGroundAttackMaxHit(int groundLevel)
    {
        return PlayerBulletConfig.Instance.GetGroundAttackData(groundLevel).Length;
    }

    /// <summary>
    /// Bosses take this share of the damage of the player's gun.
    /// </summary>
    public static readonly float BossGunDamageTake = 0.5f;

    /// <summary>
    /// The characters of the shop's carousel, one for each PlayerType.
    /// </summary>
    public static readonly int NumCharacter = 3;

    public static readonly string TextBoosterDamageInspectorFormat = "Critical hits deal {0} more damage in the next stage.";
    public static readonly string TextBoosterManaInspectorFormat = "Start the next stage with {0} more mana.";
    public static readonly string TextBoosterShieldInspectorFormat = "A shield takes {0} hits for you in the next stage.";
    public static readonly string TextGemPackInspectorFormat = "{0} gems.";
    public static readonly string TextCoinPackInspectorFormat = "{0} coins.";
    public static readonly string TextStarPackInspectorSingular = "A star toward your next level.";
    public static readonly string TextStarPackInspectorPluralFormat = "{0} stars toward your next level.";

    public static readonly string TextWarning = "Warning";
    public static readonly string TextResetCheckpoint = "Start the stage over? Its checkpoint will be lost.";
    public static readonly string TextOverwriteCheckpointDataFormat = "Your checkpoint is in stage {0}-{1}. Playing this stage will delete it.";

    public static readonly string TextNewOfferComingSoon = "A new offer is coming soon!";

    /// <summary>
    /// Mana is of use once the special skill is learnt.
    /// </summary>
    public static bool IsSkillUnlockUse(int specialSkillLevel)
    {
        return specialSkillLevel > 0;
    }

    /// <summary>
    /// The hits of the air combo at a level: as many as the bullet table has for it.
    /// </summary>
    public static int GetAirAttackMaxHit(int airLevel)
    {
        return PlayerBulletConfig.Instance.GetAirAttackData(airLevel).Length;
    }
}
