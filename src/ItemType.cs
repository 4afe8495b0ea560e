public enum ItemType
{
    Coin,
    Mana
}
