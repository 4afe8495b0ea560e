// Part of the small working replacement for DOTween: keeps the top-level tweens and ticks them on the host's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static TweenManager()
        {
            Host.Tweens += Update;
            Host.Resetting += KillAll;
        }

        internal static void Add(Tween tween)
        {
            _tweens.Add(tween);
        }

        // Only top-level tweens: nested ones are driven and controlled by their sequence.
        internal static List<Tween> WithTarget(object target)
        {
            var found = new List<Tween>();
            foreach (var tween in _tweens)
            {
                if (tween.IsControllable && tween.Target != null && ReferenceEquals(tween.Target, target))
                {
                    found.Add(tween);
                }
            }
            return found;
        }

        // Tweens created during this tick (in callbacks) first move on the next one.
        private static void Update(float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.IsControllable)
                {
                    continue;
                }
                if (tween.Target is Object o && o == null)
                {
                    tween.KillInternal(true);
                    continue;
                }
                tween.Tick(deltaTime);
            }
            _tweens.RemoveAll(t => !t.IsControllable);
        }

        // The scene is already gone, so no OnKill runs.
        private static void KillAll()
        {
            foreach (var tween in _tweens.ToArray())
            {
                tween.KillInternal(false);
            }
            _tweens.Clear();
        }
    }
}
