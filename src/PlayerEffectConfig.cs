/*
 * Serializable holder of the effect prefabs for player attacks, read back through getter-only
 * properties. Arrays that go by level take their default sizes from Configs constants, and the
 * rest use fixed sizes.
 */
using UnityEngine;

/// <summary>
/// The effect prefabs of the player's attacks for a range of player levels.
/// </summary>
[System.Serializable]
public class PlayerEffectConfig
{
    [SerializeField]
    [Element("Hit")]
    private GameObject[] _groundAttacks = new GameObject[5];

    [SerializeField]
    private GameObject _airAttack;

    [SerializeField]
    private GameObject _doubleJumpAttack;

    /// <summary>
    /// Sized by Configs.HoldThrowMaxLevel only when a new instance is made; Unity restores an
    /// already serialized array with its stored length, so changing the constant does not resize
    /// existing data.
    /// </summary>
    [SerializeField]
    [Element("Level")]
    private GameObject[] _throwAttacks = new GameObject[Configs.HoldThrowMaxLevel];

    [SerializeField]
    [Element("Level")]
    private GameObject[] _specialSkillAttacks = new GameObject[Configs.SpecialSkillMaxLevel];

    [SerializeField]
    private DoubleGameObject _groundAttackDamage;

    /// <summary>
    /// Holds three entries by default and is handed out unchecked, so an index must stay below the
    /// array's actual length.
    /// </summary>
    [SerializeField]
    [Element("Level")]
    private DoubleGameObject[] _airAttackDamages = new DoubleGameObject[3];

    [SerializeField]
    private GameObject _specialSkillDamage;

    [SerializeField]
    private GameObject _fireBulletEffectPrefab;

    public GameObject[] GroundAttacks => _groundAttacks;

    public GameObject AirAttack => _airAttack;

    public GameObject DoubleJumpAttack => _doubleJumpAttack;

    public GameObject[] ThrowAttacks => _throwAttacks;

    public GameObject[] SpecialSkillAttacks => _specialSkillAttacks;

    public DoubleGameObject GroundAttackDamage => _groundAttackDamage;

    public DoubleGameObject[] AirAttackDamages => _airAttackDamages;

    public GameObject SpecialSkillDamage => _specialSkillDamage;

    public GameObject FireBulletEffectPrefab => _fireBulletEffectPrefab;
}
