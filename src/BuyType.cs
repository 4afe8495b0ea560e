/// <summary>
/// What a price is paid in.
/// </summary>
public enum BuyType
{
    Coin,
    IAP,
    Gem,
    Video,
    Free
}
