using UnityEngine;

public class ShopConfig : SingletonScriptableObject<ShopConfig>
{
    [SerializeField]
    private ShopCostumeConfig _costumeConfig = new ShopCostumeConfig();

    public ShopCostumeConfig CostumeConfig => _costumeConfig;

    [SerializeField]
    private ShopSkillConfig _skillConfig = new ShopSkillConfig();

    public ShopSkillConfig SkillConfig => _skillConfig;

    [SerializeField]
    private ShopMiscConfig _miscConfig = new ShopMiscConfig();

    public ShopMiscConfig MiscConfig => _miscConfig;
}
