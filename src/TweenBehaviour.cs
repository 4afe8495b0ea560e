using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds one tween at a time: playing a new one kills the last, so two never write the same value.
/// </summary>
public class TweenBehaviour : MonoBehaviour
{
    private Tween _tween;

    protected void PlayTween(Tween tween)
    {
        StopTween();
        _tween = tween;
        _tween.Play();
    }

    protected void StopTween()
    {
        _tween.SafeKill();
        _tween = null;
    }

    protected virtual void OnDestroy()
    {
        StopTween();
    }
}
