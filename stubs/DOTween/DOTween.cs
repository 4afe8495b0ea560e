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

        public static int Kill(object targetOrId)
        {
            var tweens = TweenManager.WithTarget(targetOrId);
            foreach (var tween in tweens)
            {
                tween.Kill();
            }
            return tweens.Count;
        }

        public static int Restart(object targetOrId)
        {
            var tweens = TweenManager.WithTarget(targetOrId);
            foreach (var tween in tweens)
            {
                tween.Restart();
            }
            return tweens.Count;
        }
    }
}
