using UnityEngine;

/// <summary>
/// One skill in the shop: the player level it needs, 0 for none.
/// </summary>
[System.Serializable]
public class ShopSkillData
{
    [SerializeField]
    private int _unlockLevel;

    public ShopSkillData(int unlockLevel)
    {
        _unlockLevel = unlockLevel;
    }

    public int UnlockLevel => _unlockLevel;
}
