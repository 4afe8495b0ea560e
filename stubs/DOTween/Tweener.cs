// Part of the small working replacement for DOTween: a tween of one value, read at startup and written each render.
using System;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        private readonly Action _startup;
        private readonly Action<float> _apply;

        // apply receives the eased fraction from start (0) to end (1); it may leave [0, 1] with Back eases.
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
            : base(Ease.OutQuad)
        {
            Target = target;
            Duration = duration;
            _startup = startup;
            _apply = apply;
        }

        // A destroyed Unity target is left alone, as DOTween's safe mode does.
        private bool TargetGone => Target is UnityEngine.Object o && o == null;

        internal override void Startup()
        {
            if (!TargetGone)
            {
                _startup?.Invoke();
            }
        }

        internal override void Render(float from, float to, bool includeFrom)
        {
            if (!TargetGone)
            {
                _apply(to);
            }
        }

        internal override void ResetToStart()
        {
            Render(0f, 0f, true);
        }
    }
}
