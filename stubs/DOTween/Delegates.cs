// Part of the small working replacement for DOTween: its callback and setter delegates.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public delegate void DOSetter<in T>(T pNewValue);
}
