using DG.Tweening;
using UnityEngine;

/// <summary>
/// A paged horizontal scroll view: the content follows a drag and, on release, snaps to the nearest
/// page. Pages are numbered from 1, page n lying n - 1 page widths to the right; a drag across the
/// screen's width moves one page.
/// </summary>
public class HorizontalScrollSnap : MonoBehaviour
{
    static readonly float SnapDuration = 0.25f;

    [SerializeField]
    private Transform _content;

    [SerializeField]
    private int _pageCount = 4;

    [SerializeField]
    private float _pageWidth = 1920f;

    private float _lastMouseX;
    private Tween _snapTween;

    /// <summary>
    /// The page that a snap has reached.
    /// </summary>
    public event Callback<int> OnScrollFinishCallback;

    /// <summary>
    /// The page in view as the content moves, fractional between pages.
    /// </summary>
    public event Callback<float> OnScrollCallback;

    private float PageLerp => 1f - _content.localPosition.x / _pageWidth;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _snapTween.SafeKill();
            _lastMouseX = Input.mousePosition.x;
        }
        if (Input.GetMouseButton(0))
        {
            float x = _content.localPosition.x + (Input.mousePosition.x - _lastMouseX) * _pageWidth / Screen.width;
            _lastMouseX = Input.mousePosition.x;
            _content.SetLocalPositionX(Mathf.Clamp(x, -(_pageCount - 1) * _pageWidth, 0f));
            OnScrollCallback.SafeInvoke(PageLerp);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            int page = Mathf.Clamp(Mathf.RoundToInt(PageLerp), 1, _pageCount);
            _snapTween = _content.DOLocalMoveX(-(page - 1) * _pageWidth, SnapDuration)
                .OnUpdate(() => OnScrollCallback.SafeInvoke(PageLerp))
                .OnComplete(() => OnScrollFinishCallback.SafeInvoke(page));
        }
    }
}
