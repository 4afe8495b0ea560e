using UnityEngine;

/// <summary>
/// One hit of a combo: its damage as a factor of the player's damage, and its push.
/// </summary>
[System.Serializable]
public class BulletData
{
    [SerializeField]
    private float _damageFactor;

    [SerializeField]
    private int _force;

    public BulletData(float damageFactor, int force)
    {
        _damageFactor = damageFactor;
        _force = force;
    }

    public float DamageFactor => _damageFactor;

    public int Force => _force;

    /// <summary>
    /// Truncated, as the inspector shows it: 40 at 1.55 gives 62.
    /// </summary>
    public int GetDamage(int baseDamage)
    {
        return (int)(baseDamage * _damageFactor);
    }
}
