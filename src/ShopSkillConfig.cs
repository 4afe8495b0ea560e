using UnityEngine;

/// <summary>
/// The skills on sale in the shop.
/// </summary>
[System.Serializable]
public class ShopSkillConfig
{
    // One entry for each SkillType, in the enum's order.
    [SerializeField]
    private ShopSkillData[] _skillDatas =
    {
        new ShopSkillData(0),
        new ShopSkillData(0),
        new ShopSkillData(2),
        new ShopSkillData(3),
        new ShopSkillData(2),
        new ShopSkillData(3),
        new ShopSkillData(4),
        new ShopSkillData(5),
        new ShopSkillData(0)
    };

    public ShopSkillData GetSkillData(SkillType skill)
    {
        return _skillDatas[(int)skill];
    }
}
