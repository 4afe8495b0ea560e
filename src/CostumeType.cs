/// <summary>
/// A costume by its index in ShopCostumeConfig's combos; the first is the one the player starts in.
/// </summary>
public enum CostumeType
{
    Default
}
