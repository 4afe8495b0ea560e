// Part of the plain stand-in for the Unity engine.
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    // Unity prints vectors and colours as "(1.00, 2.00)" in the invariant culture.
    internal static class Format
    {
        public static string Floats(params float[] values) =>
            "(" + string.Join(", ", values.Select(v => v.ToString("F2", CultureInfo.InvariantCulture))) + ")";
    }
}
