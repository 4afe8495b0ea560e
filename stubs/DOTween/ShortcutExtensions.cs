// Part of the small working replacement for DOTween: the Transform shortcuts; each tween's target is the transform.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Unlike DOTween, these move shortcuts take no snapping flag, so positions are never
        /// rounded to whole units.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.position, v => target.position = v, endValue);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);

        // The one-axis forms write that axis only: the others keep what they hold, which another tween may be moving.
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.position,
                v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0f, 0f));

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.localPosition,
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z), new Vector3(endValue, 0f, 0f));

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.localPosition,
                v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z), new Vector3(0f, endValue, 0f));

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localScale, v => target.localScale = v, endValue);

        /// <summary>
        /// DOTween's DORotate also takes a RotateMode argument; this stub has no such argument and
        /// always turns the short way.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            Rotate(target, duration, () => target.eulerAngles, q => target.rotation = q, endValue);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            Rotate(target, duration, () => target.localEulerAngles, q => target.localRotation = q, endValue);

        // A sequence, as in DOTween, so SetEase eases the whole jump: x and z go straight to the end, y too with
        // numJumps arcs of jumpPower on top.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            numJumps = Mathf.Max(1, numJumps);
            Vector3 start = default;
            var jump = new Tweener(target, duration, () => start = target.localPosition, p =>
            {
                float phase = p * numJumps - Mathf.Floor(p * numJumps);
                Vector3 v = Lerp(start, endValue, p);
                v.y += jumpPower * 4f * phase * (1f - phase);
                target.localPosition = v;
            }).SetEase(Ease.Linear);
            var sequence = DOTween.Sequence().Append(jump);
            sequence.Target = target;
            return sequence;
        }

        // From the value read at startup to endValue.
        private static Tweener To(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = get(), p => set(Lerp(start, endValue, p)));
        }

        private static Tweener Rotate(Transform target, float duration, Func<Vector3> getEuler, Action<Quaternion> set, Vector3 endValue)
        {
            Vector3 start = default;
            Vector3 delta = default;
            return new Tweener(target, duration, () =>
            {
                start = getEuler();
                delta = ShortWay(start, endValue);
            }, p => set(Quaternion.Euler(start + delta * p)));
        }

        private static float Lerp(float a, float b, float p) => a + (b - a) * p;

        private static Vector3 Lerp(Vector3 a, Vector3 b, float p) => new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));

        // Per axis the shorter way round, which is exact for the game's rotations about z.
        private static Vector3 ShortWay(Vector3 from, Vector3 to)
        {
            return new Vector3(DeltaAngle(from.x, to.x), DeltaAngle(from.y, to.y), DeltaAngle(from.z, to.z));
        }

        private static float DeltaAngle(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }
}
