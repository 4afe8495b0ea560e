using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A control button of the skill preview. It takes no input: the preview presses it in time with
/// the player's moves.
/// </summary>
public class PreviewButton : MonoBehaviour
{
    private static readonly float PressedScale = 0.8f;
    private static readonly float PressDuration = 0.1f;

    [SerializeField]
    private Image _image;

    private Tween _pressTween;

    public Image Image { get { return _image; } }

    /// <summary>
    /// A tap: pressed in and let out again.
    /// </summary>
    public void Play()
    {
        _pressTween.SafeKill();
        _pressTween = DOTween.Sequence()
            .Append(transform.DOScale(PressedScale, PressDuration))
            .Append(transform.DOScale(1f, PressDuration));
    }

    public void Hold()
    {
        _pressTween.SafeKill();
        _pressTween = transform.DOScale(PressedScale, PressDuration);
    }

    public void Release()
    {
        _pressTween.SafeKill();
        _pressTween = transform.DOScale(1f, PressDuration);
    }

    /// <summary>
    /// Back in the pool, the button is let out, so its next preview starts it unpressed.
    /// </summary>
    private void OnDisable()
    {
        _pressTween.SafeKill();
        transform.localScale = Vector3.one;
    }
}
