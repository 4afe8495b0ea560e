/*
 * Keeps one shared highlight cursor for shop items, created on first use under the main canvas.
 * FocusTo parents the cursor to the target, enlarges the target slightly and can bob a second
 * transform up and down forever. LazyInit runs before each focus and unfocus, killing the previous
 * target's tweens and restoring its scale.
 */
using UnityEngine;
using DG.Tweening;

public static class ShopCursorObj
{
    static readonly float ScaleSize = 1.05f;
    static readonly float ScaleDuration = 0.2f;
    static readonly float FloatHeight = 20;
    static readonly float FloatDuration = 0.75f;

    static GameObject _cursor;
    static Transform _focusTransform;
    static Transform _floatTransform;

    public static void FocusTo(Transform target, Transform floatTransform = null)
    {
        LazyInit();

        _cursor.SetActive(true);

        _cursor.transform.SetParent(target);
        // As the first sibling, the cursor draws behind the target's other children.
        _cursor.transform.SetAsFirstSibling();
        _cursor.transform.SetLocalPositionXY(0, 0);
        _cursor.transform.localScale = Vector3.one;

        _focusTransform = target;
        _focusTransform.DOScale(ScaleSize, ScaleDuration);

        if (floatTransform != null)
        {
            _floatTransform = floatTransform;
            floatTransform.DOLocalMoveY(floatTransform.localPosition.y + FloatHeight, FloatDuration)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.Linear);
        }
    }

    public static void Unfocus()
    {
        LazyInit();
        _cursor.SetActive(false);
    }

    static void LazyInit()
    {
        if (_cursor == null)
            _cursor = SingletonScriptableObject<PrefabFactory>.Instance.ShopCursorObj.Create(GameManager.MainCanvas.transform, false);

        if (_focusTransform != null)
        {
            DOTween.Kill(_focusTransform);
            _focusTransform.SetScaleXY(1);
            _focusTransform = null;
        }

        if (_floatTransform != null)
        {
            // Restart comes before Kill so the bobbing transform returns to its start height
            // before the looping tween is dropped.
            DOTween.Restart(_floatTransform);
            DOTween.Kill(_floatTransform);
            _floatTransform = null;
        }
    }
}
