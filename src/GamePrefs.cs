/// <summary>
/// The saved game. Every value lives in the cloud helper's store and reads its default until set.
/// </summary>
public static class GamePrefs
{
    private static readonly ICloudHelper Store = new DefaultCloudHelper();

    public static int GroundAttackLevel { get { return Store.GetInt("GroundAttackLevel", 1); } set { Store.SetInt("GroundAttackLevel", value); } }

    public static int AirAttackLevel { get { return Store.GetInt("AirAttackLevel", 0); } set { Store.SetInt("AirAttackLevel", value); } }

    public static int DoubleJumpLevel { get { return Store.GetInt("DoubleJumpLevel", 0); } set { Store.SetInt("DoubleJumpLevel", value); } }

    public static int HoldThrowLevel { get { return Store.GetInt("HoldThrowLevel", 0); } set { Store.SetInt("HoldThrowLevel", value); } }

    public static int ShootingAttackLevel { get { return Store.GetInt("ShootingAttackLevel", 0); } set { Store.SetInt("ShootingAttackLevel", value); } }

    public static int SpecialSkillLevel { get { return Store.GetInt("SpecialSkillLevel", 0); } set { Store.SetInt("SpecialSkillLevel", value); } }

    public static bool DoubleCoin { get { return GetBool("DoubleCoin"); } set { SetBool("DoubleCoin", value); } }

    public static bool NoEnforcedAds { get { return GetBool("NoEnforcedAds"); } set { SetBool("NoEnforcedAds", value); } }

    public static bool NoVideoAdsChest { get { return GetBool("NoVideoAdsChest"); } set { SetBool("NoVideoAdsChest", value); } }

    public static bool FreeContinue { get { return GetBool("FreeContinue"); } set { SetBool("FreeContinue", value); } }

    private static bool GetBool(string key)
    {
        return Store.GetInt(key, 0) != 0;
    }

    private static void SetBool(string key, bool value)
    {
        Store.SetInt(key, value ? 1 : 0);
    }

    public static int Coin { get { return Store.GetInt("Coin", 0); } set { Store.SetInt("Coin", value); } }

    public static int Gem { get { return Store.GetInt("Gem", 0); } set { Store.SetInt("Gem", value); } }

    public static bool NewUnlockShop { get { return GetBool("NewUnlockShop"); } set { SetBool("NewUnlockShop", value); } }

    public static bool NewUpgradeShop { get { return GetBool("NewUpgradeShop"); } set { SetBool("NewUpgradeShop", value); } }

    public static int PlayerLevel { get { return Store.GetInt("PlayerLevel", 1); } set { Store.SetInt("PlayerLevel", value); } }

    public static int RunAttackLevel { get { return Store.GetInt("RunAttackLevel", 0); } set { Store.SetInt("RunAttackLevel", value); } }

    public static int PlayerHatIndex { get { return Store.GetInt("PlayerHatIndex", 0); } set { Store.SetInt("PlayerHatIndex", value); } }

    public static int PlayerShirtIndex { get { return Store.GetInt("PlayerShirtIndex", 0); } set { Store.SetInt("PlayerShirtIndex", value); } }

    public static PlayerType PlayerType { get { return (PlayerType)Store.GetInt("PlayerType", 0); } set { Store.SetInt("PlayerType", (int)value); } }

    /// <summary>
    /// Alex is the player's own from the start; the heroes are bought.
    /// </summary>
    public static bool IsPurchased(this PlayerType type) { return type == PlayerType.Alex || GetBool("Purchased" + type); }

    public static void SetPurchased(this PlayerType type, bool value) { SetBool("Purchased" + type, value); }

    public static bool ManaUnlocked { get { return GetBool("ManaUnlocked"); } set { SetBool("ManaUnlocked", value); } }

    /// <summary>
    /// The stage last chosen to play, from zone 1 and stage 1.
    /// </summary>
    public static int CurrentZone { get { return Store.GetInt("CurrentZone", 1); } set { Store.SetInt("CurrentZone", value); } }

    public static int CurrentStage { get { return Store.GetInt("CurrentStage", 1); } set { Store.SetInt("CurrentStage", value); } }

    /// <summary>
    /// The last unlocked stage; every stage before it is unlocked too.
    /// </summary>
    public static int UnlockedZone { get { return Store.GetInt("UnlockedZone", 1); } set { Store.SetInt("UnlockedZone", value); } }

    public static int UnlockedStage { get { return Store.GetInt("UnlockedStage", 1); } set { Store.SetInt("UnlockedStage", value); } }

    public static int GetStageStars(int zone, int stage)
    {
        return Store.GetInt(string.Format("StageStars{0}-{1}", zone, stage), 0);
    }

    /// <summary>
    /// The saved checkpoint, as CheckpointData.Serialize writes it; empty when none was saved.
    /// </summary>
    public static string Checkpoint { get { return Store.GetString("Checkpoint", ""); } set { Store.SetString("Checkpoint", value); } }

    /// <summary>
    /// The index in MissionConfig of the mission being done, and how far it is.
    /// </summary>
    public static int MissionIndex { get { return Store.GetInt("MissionIndex", 0); } set { Store.SetInt("MissionIndex", value); } }

    public static int MissionCount { get { return Store.GetInt("MissionCount", 0); } set { Store.SetInt("MissionCount", value); } }

    /// <summary>
    /// When the timed offer's period began; none before the first offer.
    /// </summary>
    public static System.DateTime? OfferTime
    {
        get { return Store.HasKey("OfferTime") ? new System.DateTime(Store.GetLong("OfferTime", 0)) : (System.DateTime?)null; }
        set { Store.SetLong("OfferTime", value.Value.Ticks); }
    }

    /// <summary>
    /// Above 0 once this period's offer is bought.
    /// </summary>
    public static int OfferState { get { return Store.GetInt("OfferState", 0); } set { Store.SetInt("OfferState", value); } }

    /// <summary>
    /// The random offer combo in ShopMiscConfig.OfferCombos; negative while none is drawn.
    /// </summary>
    public static int OfferIndex { get { return Store.GetInt("OfferIndex", -1); } set { Store.SetInt("OfferIndex", value); } }

    /// <summary>
    /// The fixed offer combo in ShopMiscConfig.HardOfferCombos, shown before the random ones.
    /// </summary>
    public static int HardOfferIndex { get { return Store.GetInt("HardOfferIndex", 0); } set { Store.SetInt("HardOfferIndex", value); } }

    public static void PurchaseHat(int index)
    {
        SetBool("Hat" + index, true);
    }

    public static void PurchaseShirt(int index)
    {
        SetBool("Shirt" + index, true);
    }

    /// <summary>
    /// Both the hat and the shirt of the costume; the first costume is the player's from the start.
    /// </summary>
    public static bool IsComboOwned(int comboIndex)
    {
        return comboIndex == 0 || (GetBool("Hat" + comboIndex) && GetBool("Shirt" + comboIndex));
    }

    public static int GetBoosterCount(Booster type)
    {
        return Store.GetInt("Booster" + type, 0);
    }

    public static void SetBoosterCount(Booster type, int count)
    {
        Store.SetInt("Booster" + type, count);
    }

    /// <summary>
    /// The stars gathered toward the next player level.
    /// </summary>
    public static int PlayerStar { get { return Store.GetInt("PlayerStar", 0); } set { Store.SetInt("PlayerStar", value); } }
}
