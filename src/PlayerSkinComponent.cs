using UnityEngine;

/// <summary>
/// Dresses a character in the hat and shirt of a costume, by the costume's index.
/// </summary>
public class PlayerSkinComponent : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _hat;

    [SerializeField]
    private SpriteRenderer _shirt;

    [SerializeField]
    private Sprite[] _hatSkins = new Sprite[0];

    [SerializeField]
    private Sprite[] _shirtSkins = new Sprite[0];

    public void ApplyHatSkin(int hatIndex)
    {
        _hat.sprite = _hatSkins[hatIndex];
    }

    public void ApplyShirtSkin(int shirtIndex)
    {
        _shirt.sprite = _shirtSkins[shirtIndex];
    }

    [SerializeField]
    private SpriteRenderer _gun;

    public void ApplyGunSkin(GunData gun)
    {
        _gun.sprite = gun.Skin;
    }
}
