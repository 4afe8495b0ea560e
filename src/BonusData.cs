using UnityEngine;

/// <summary>
/// A bonus to one stat: a flat amount and a percent of the stat.
/// </summary>
[System.Serializable]
public class BonusData
{
    [SerializeField]
    private int _bonus;

    [SerializeField]
    private float _bonusPercent;

    public int Bonus => _bonus;

    public float BonusPercent => _bonusPercent;
}
