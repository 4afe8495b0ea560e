/// <summary>
/// Message ids; for example, Enemy broadcasts EnemyDied with itself as the argument.
/// </summary>
public enum EventID
{
    EnemyDied,
    ControlButtonPressed,
    ControlButtonReleased,
    PlayerLevelChanged,
    CoinChanged,
    GemChanged,
    IAPInitialized,
    IAPStart,
    IAPFinish,
    IAPPurchased,
    IAPPurchaseFailed
}
