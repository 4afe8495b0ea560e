// Part of the small working replacement for DOTween: chainable settings; each returns the tween it was given.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween => Set(t, x => x.Delay = delay);

        public static T SetEase<T>(this T t, Ease ease) where T : Tween => Set(t, x => x.EaseType = ease);

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween => Set(t, x => x.AutoKill = autoKillOnCompletion);

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.OnStartCallback = action);

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.OnUpdateCallback = action);

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.OnCompleteCallback = action);

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween => Set(t, x => x.OnKillCallback = action);

        // Loops of a nested tween are fixed when it joins its sequence, which has already counted its length.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t != null && t.Parent == null ? Set(t, x => x.Loops = loops < 0 ? -1 : Math.Max(1, loops)) : t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            return t != null && t.Parent == null ? Set(t.SetLoops(loops), x => x.LoopKind = loopType) : t;
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            if (tweenParams == null)
            {
                return t;
            }
            return Set(t, x =>
            {
                x.EaseType = tweenParams.EaseType ?? x.EaseType;
                x.OnCompleteCallback = tweenParams.OnCompleteCallback ?? x.OnCompleteCallback;
                x.OnUpdateCallback = tweenParams.OnUpdateCallback ?? x.OnUpdateCallback;
            });
        }

        private static T Set<T>(T t, Action<Tween> set) where T : Tween
        {
            if (t != null && t.Active)
            {
                set(t);
            }
            return t;
        }
    }
}
