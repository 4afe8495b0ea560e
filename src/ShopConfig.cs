using Cydavia.Entity.PC;
using UnityEngine;

public class ShopConfig : SingletonScriptableObject<ShopConfig>
{
    [SerializeField]
    private ShopCostumeConfig _costumeConfig = new ShopCostumeConfig();

    public ShopCostumeConfig CostumeConfig => _costumeConfig;

    [SerializeField]
    private ShopSkillConfig _skillConfig = new ShopSkillConfig();

    public ShopSkillConfig SkillConfig => _skillConfig;

    public HeroConfig GetHeroConfig(PlayerType type)
    {
        return _costumeConfig.GetHeroConfig(type);
    }
}
