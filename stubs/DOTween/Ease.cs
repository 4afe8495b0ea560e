// Part of the small working replacement for DOTween: the Ease and LoopType enums and the ease curves.
using System;

namespace DG.Tweening
{
    // Only the eases that the game names.
    public enum Ease
    {
        Linear,
        InSine, OutSine,
        InQuad, OutQuad,
        InCubic, OutCubic,
        InBack, OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    internal static class EaseCurves
    {
        private const float Back = 1.70158f;

        // Standard formulas on t in [0, 1].
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InQuad: return In(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
                case Ease.OutBack: return 1f + (Back + 1f) * In(t - 1f, 3) + Back * In(t - 1f, 2);
                default: return Out(t, 2); // OutQuad
            }
        }

        private static float In(float t, int power) => MathF.Pow(t, power);

        private static float Out(float t, int power) => 1f - MathF.Pow(1f - t, power);
    }
}
