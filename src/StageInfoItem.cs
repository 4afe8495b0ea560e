using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the stage menu's info: an icon and how many the stage holds.
/// </summary>
public class StageInfoItem : MonoBehaviour
{
    static readonly Color NotEnoughColor = Color.red;

    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Text _text;

    /// <summary>
    /// A negative count is unknown and shows no number.
    /// </summary>
    public void Construct(Sprite icon, int count)
    {
        _icon.sprite = icon;
        _text.text = count >= 0 ? count.ToString() : "";
    }

    public void SetTextColor(bool enough)
    {
        _text.color = enough ? Color.white : NotEnoughColor;
    }
}
