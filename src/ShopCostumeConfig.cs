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

    /// <summary>
    /// One price for each PlayerType, in the enum's order; Alex's is never asked, as he is owned.
    /// </summary>
    [SerializeField]
    private BuyData[] _characterBuyDatas = { new BuyData(BuyType.Free, 0), new BuyData(BuyType.Gem, 300), new BuyData(BuyType.Gem, 500) };

    public BuyData GetCharacterBuyData(PlayerType type)
    {
        return _characterBuyDatas[(int)type];
    }

    public CostumeCombo[] Combos => _combos;
}
