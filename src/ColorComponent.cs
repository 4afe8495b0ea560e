using UnityEngine;

/// <summary>
/// Tints every sprite under a root with one colour.
/// </summary>
public class ColorComponent
{
    private GameObject _root;

    public void Construct(Transform root)
    {
        _root = root.gameObject;
    }

    public Color Color
    {
        set { _root.SetColor(value); }
    }
}
