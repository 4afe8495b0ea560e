using UnityEngine;

/// <summary>
/// A gun: its ammo, whether it fires while held, and its normal and special bullets.
/// </summary>
[System.Serializable]
public class GunData
{
    [SerializeField]
    private int _ammo;

    [SerializeField]
    private bool _automatic;

    [SerializeField]
    private int _numBulletPerShot = 1;

    [SerializeField]
    private GunBullet _normalBullet;

    [SerializeField]
    private GunBullet _specialBullet = new GunBullet(0, false);

    public GunData(int ammo, bool automatic, GunBullet normalBullet)
    {
        _ammo = ammo;
        _automatic = automatic;
        _normalBullet = normalBullet;
    }

    public int Ammo => _ammo;

    public bool Automatic => _automatic;

    public int NumBulletPerShot => _numBulletPerShot;

    public GunBullet NormalBullet => _normalBullet;

    public GunBullet SpecialBullet => _specialBullet;

    [SerializeField]
    private Sprite _skin;

    /// <summary>
    /// How the gun looks in the player's hand.
    /// </summary>
    public Sprite Skin => _skin;
}
