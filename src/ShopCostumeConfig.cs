using Cydavia.Entity.PC;
using UnityEngine;

/// <summary>
/// The costumes on sale; the saved hat and shirt indices point into them, and costume 0 is the one
/// the player starts in.
/// </summary>
[System.Serializable]
public class ShopCostumeConfig
{
    [SerializeField]
    private CostumeCombo[] _combos = { new CostumeCombo() };

    public CostumeCombo GetCombo(int comboID)
    {
        return _combos[comboID];
    }

    /// <summary>
    /// One entry for each PlayerType, in the enum's order; none for Alex, who is no hero.
    /// </summary>
    [SerializeField]
    private HeroConfig[] _heroConfigs = new HeroConfig[3];

    public HeroConfig GetHeroConfig(PlayerType type)
    {
        return _heroConfigs[(int)type];
    }
}
