/// <summary>
/// Pickup kinds; ToItemType casts CollectionTarget numbers straight onto these values.
/// </summary>
public enum ItemType
{
    Coin,
    Mana,
    Gem
}
