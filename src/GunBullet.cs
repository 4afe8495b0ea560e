using UnityEngine;

/// <summary>
/// One kind of bullet a gun fires, with its prefabs for the game and for the shop preview.
/// </summary>
[System.Serializable]
public class GunBullet
{
    [SerializeField]
    private int _damage;

    [SerializeField]
    private bool _passThrough;

    [SerializeField]
    private GameObject _bulletPrefab;

    [SerializeField]
    private GameObject _bulletPreview;

    [SerializeField]
    private GameObject _hitEffect;

    [SerializeField]
    private AudioClip _shootSound;

    public GunBullet(int damage, bool passThrough)
    {
        _damage = damage;
        _passThrough = passThrough;
    }

    public int Damage => _damage;

    public bool PassThrough => _passThrough;

    public GameObject BulletPrefab => _bulletPrefab;

    public GameObject BulletPreview => _bulletPreview;

    public GameObject HitEffect => _hitEffect;

    public AudioClip ShootSound => _shootSound;
}
