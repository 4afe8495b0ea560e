// Part of the small working replacement for DOTween: the Transform shortcuts; each tween's target is the transform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = target.position, p => target.position = Lerp(start, endValue, p));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.position.x, p =>
            {
                Vector3 v = target.position;
                v.x = Lerp(start, endValue, p);
                target.position = v;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = target.localPosition, p => target.localPosition = Lerp(start, endValue, p));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.localPosition.x, p =>
            {
                Vector3 v = target.localPosition;
                v.x = Lerp(start, endValue, p);
                target.localPosition = v;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.localPosition.y, p =>
            {
                Vector3 v = target.localPosition;
                v.y = Lerp(start, endValue, p);
                target.localPosition = v;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = target.localScale, p => target.localScale = Lerp(start, endValue, p));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            Vector3 delta = default;
            return new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                delta = ShortWay(start, endValue);
            }, p => target.rotation = Quaternion.Euler(start + delta * p));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            Vector3 delta = default;
            return new Tweener(target, duration, () =>
            {
                start = target.localEulerAngles;
                delta = ShortWay(start, endValue);
            }, p => target.localRotation = Quaternion.Euler(start + delta * p));
        }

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
