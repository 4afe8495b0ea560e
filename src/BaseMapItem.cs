using UnityEngine;

/// <summary>
/// A map decoration: it shows its sprite through the renderer that its subclass draws with.
/// </summary>
public abstract class BaseMapItem : MonoBehaviour
{
    [SerializeField]
    private Sprite _sprite;

    private void Awake()
    {
        SetSprite(_sprite);
    }

    protected abstract void SetSprite(Sprite sprite);
}
