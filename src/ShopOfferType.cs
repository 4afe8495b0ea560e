/// <summary>
/// What an offer item gives. Its ShopOffer.Value is the amount, or the zone, Permanent,
/// PlayerType or costume that it stands for.
/// </summary>
public enum ShopOfferType
{
    Coin,
    Gem,
    Star,
    DamageBooster,
    ManaBooster,
    ShieldBooster,
    CostumeCombo,
    Zone,
    Permanent,
    Hero
}
