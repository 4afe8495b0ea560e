using UnityEngine;

public class ShopConfig : SingletonScriptableObject<ShopConfig>
{
    [SerializeField]
    private ShopCostumeConfig _costumeConfig = new ShopCostumeConfig();

    public ShopCostumeConfig CostumeConfig => _costumeConfig;
}
