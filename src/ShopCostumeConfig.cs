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
}
