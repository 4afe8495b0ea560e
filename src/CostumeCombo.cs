using UnityEngine;

/// <summary>
/// One costume: a hat and a shirt, each with its bonuses.
/// </summary>
[System.Serializable]
public class CostumeCombo
{
    [SerializeField]
    private CostumeBonusData _hatBonusData = new CostumeBonusData();

    [SerializeField]
    private CostumeBonusData _shirtBonusData = new CostumeBonusData();

    public CostumeBonusData HatBonusData => _hatBonusData;

    public CostumeBonusData ShirtBonusData => _shirtBonusData;

    [SerializeField]
    private Sprite _comboIcon;

    public Sprite ComboIcon => _comboIcon;
}
