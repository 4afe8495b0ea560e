/// <summary>
/// Permanent purchases. The last value only counts them.
/// </summary>
public enum Permanent
{
    DoubleCoinEndGame,
    RemoveEnforcedAds,
    RemoveAdsChest,
    FreeContinueCheckpoint,
    Count
}
