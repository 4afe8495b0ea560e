/// <summary>
/// The shop screen. While it is in the scene, buying happens inside the shop.
/// </summary>
public class ShopManager : SimpleSingleton<ShopManager>
{
}
