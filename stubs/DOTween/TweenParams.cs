// Part of the small working replacement for DOTween: settings kept aside and copied onto tweens by SetAs.
namespace DG.Tweening
{
    public class TweenParams
    {
        internal Ease? EaseType;
        internal TweenCallback OnCompleteCallback;
        internal TweenCallback OnUpdateCallback;

        public TweenParams SetEase(Ease ease)
        {
            EaseType = ease;
            return this;
        }

        public TweenParams OnComplete(TweenCallback action)
        {
            OnCompleteCallback = action;
            return this;
        }

        public TweenParams OnUpdate(TweenCallback action)
        {
            OnUpdateCallback = action;
            return this;
        }
    }
}
