/*
 * Pulses the object's scale between its starting scale and 1.1 every 0.3 seconds, and kills the
 * tween when the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class ShopFreeObj : MonoBehaviour
{
    static readonly float ScaleFactor = 1.1f;
    static readonly float ScaleDuration = 0.3f;

    Tween _tween;

    void Start()
    {
        _tween = transform.DOScale(ScaleFactor, ScaleDuration)
        .SetLoops(-1, LoopType.Yoyo)
        .SetEase(Ease.Linear);
    }

    void OnDestroy()
    {
        _tween.SafeKill();
    }
}
