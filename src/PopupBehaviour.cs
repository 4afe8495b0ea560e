using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of the popups: a popup pops in when it opens and out when it closes, then is destroyed.
/// </summary>
public class PopupBehaviour : MonoBehaviour
{
    static readonly float TransitionDuration = 0.25f;
    static readonly float HiddenScale = 0.5f;

    protected Sequence _transitionSequence;

    public event Callback OnClosed;

    public static int PopupCount { get { return OpenPopups.Count; } }

    protected virtual void Awake()
    {
        OpenPopups.Add(this);
        transform.SetScaleXY(HiddenScale);
        _transitionSequence = DOTween.Sequence()
            .Append(transform.DOScale(1, TransitionDuration).SetEase(Ease.OutBack))
            .AppendCallback(OnPopupShow);
    }

    /// <summary>
    /// Called once the show transition has ended.
    /// </summary>
    protected virtual void OnPopupShow()
    {
    }

    public virtual void Close()
    {
        // Killing the running transition also keeps a second Close from raising OnClosed twice.
        _transitionSequence.SafeKill();
        _transitionSequence = DOTween.Sequence()
            .Append(transform.DOScale(HiddenScale, TransitionDuration).SetEase(Ease.InBack))
            .AppendCallback(() =>
            {
                OnClosed.SafeInvoke();
                Destroy(gameObject);
            });
    }

    protected virtual void OnDestroy()
    {
        OpenPopups.Remove(this);
    }

    // In the order they opened: the last one is on top.
    private static readonly List<PopupBehaviour> OpenPopups = new List<PopupBehaviour>();

    /// <summary>
    /// Called each frame on the top popup only, to answer its keys.
    /// </summary>
    public virtual void OnUpdateKey()
    {
    }

    // LateUpdate, as the popups may have an Update of their own.
    private void LateUpdate()
    {
        if (OpenPopups[OpenPopups.Count - 1] == this)
        {
            OnUpdateKey();
        }
    }
}
