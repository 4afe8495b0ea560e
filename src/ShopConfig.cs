/*
 * Singleton asset grouping the costume, skill and misc shop settings, each created at
 * initialisation; GetHeroConfig simply forwards to the costume settings.
 */
using UnityEngine;
using Cydavia.Entity.PC;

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

    public HeroConfig GetHeroConfig(PlayerType type)
    {
        return _costumeConfig.GetHeroConfig(type);
    }
}
