/// <summary>
/// The shop's costume tab.
/// </summary>
public class ShopCostume : SimpleSingleton<ShopCostume>
{
    /// <summary>
    /// Grants the costume's hat, its shirt or both in the costume tab, then calls onComplete.
    /// </summary>
    public void FocusAndBuyCostume(Type type, CostumeType costume, Callback onComplete)
    {
        SimpleSingleton<ShopManager>.Instance.SwitchTab(ShopManager.Tab.Costume);
        if (type != Type.Shirt)
        {
            GamePrefs.PurchaseHat((int)costume);
        }
        if (type != Type.Hat)
        {
            GamePrefs.PurchaseShirt((int)costume);
        }
        onComplete.SafeInvoke();
    }

    public enum Type
    {
        Hat,
        Shirt,
        Combo
    }
}
