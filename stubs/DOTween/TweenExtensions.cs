// Part of the small working replacement for DOTween: control calls, which do nothing on a null, killed or nested tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.IsControllable)
            {
                t.DoPlay(null);
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.IsControllable)
            {
                t.Playing = false;
            }
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            if (t != null && t.IsControllable)
            {
                t.DoPlay(false);
            }
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t != null && t.IsControllable)
            {
                t.DoPlay(true);
            }
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t != null && t.IsControllable)
            {
                t.DoRestart(includeDelay);
            }
        }

        // Does nothing on an endless tween, as DOTween.
        public static void Complete(this Tween t)
        {
            if (t != null && t.IsControllable)
            {
                t.DoComplete();
            }
        }

        public static void Kill(this Tween t)
        {
            if (t != null && t.IsControllable)
            {
                t.KillInternal(true);
            }
        }

        public static bool IsActive(this Tween t) => t != null && t.Active;

        public static bool IsPlaying(this Tween t) => t != null && t.Active && t.Playing;

        public static float ElapsedPercentage(this Tween t) => t != null && t.Active ? t.Elapsed() : 0f;
    }
}
