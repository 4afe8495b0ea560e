using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stat that a row of the shop inspector shows.
/// </summary>
public enum ShopInspectorStatsType
{
    HP,
    Mana,
    Damage,
    Critical,
    GunDamage,
    Ammo,
    Combo,
    Auto,
    Piercing,
    DoubleJump,
    Run,
    Shield
}

/// <summary>
/// One row of the shop inspector: the stat's icon, its value, and the change that the inspected
/// item would make, or a lock where the stat is not unlocked yet.
/// </summary>
public class ShopInspectorStats : MonoBehaviour
{
    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Text _txtValue;

    [SerializeField]
    private Text _txtDelta;

    [SerializeField]
    private GameObject _lockObj;

    [SerializeField]
    private GameObject _highlightObj;

    // One icon for each ShopInspectorStatsType, in the enum's order.
    [SerializeField]
    private Sprite[] _icons = new Sprite[12];

    /// <summary>
    /// A zero delta shows no change.
    /// </summary>
    public void Construct(ShopInspectorStatsType type, int value, int delta = 0)
    {
        Construct(type, value.ToString(), false);
        if (delta != 0)
        {
            _txtDelta.text = delta > 0 ? "+" + delta : delta.ToString();
        }
    }

    public void Construct(ShopInspectorStatsType type, string text, bool highlight)
    {
        _icon.sprite = _icons[(int)type];
        _txtValue.text = text;
        _txtDelta.text = string.Empty;
        _lockObj.SetActive(false);
        _highlightObj.SetActive(highlight);
    }

    public void ConstructLock(ShopInspectorStatsType type, bool highlight)
    {
        Construct(type, string.Empty, highlight);
        _lockObj.SetActive(true);
    }
}
