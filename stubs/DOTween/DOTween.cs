// Part of the small working replacement for DOTween: the static entry points.
namespace DG.Tweening
{
    public static class DOTween
    {
        // Float only: the game passes int literals and expects a smooth float fade.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, null, p => setter(startValue + (endValue - startValue) * p));
        }

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false)
        {
            var tweens = TweenManager.WithTarget(targetOrId);
            foreach (var tween in tweens)
            {
                tween.Kill(complete);
            }
            return tweens.Count;
        }

        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f)
        {
            var tweens = TweenManager.WithTarget(targetOrId);
            foreach (var tween in tweens)
            {
                tween.Restart(includeDelay, changeDelayTo);
            }
            return tweens.Count;
        }
    }
}
