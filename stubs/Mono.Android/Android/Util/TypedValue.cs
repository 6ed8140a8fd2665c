// Stand-in for Android's android.util.TypedValue (Mono.Android's Android.Util.TypedValue, ComplexUnitType): called
// members only; dimensions convert with Resources.System's display metrics.
using System.Globalization;
using Android.Content.Res;

namespace Android.Util
{
    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }

        /// <summary>A layout dimension such as "12dp" or "3px", in pixels.</summary>
        internal static float ParseDimension(string text)
        {
            text = text.Trim();
            int i = text.Length;
            while (i > 0 && char.IsLetter(text[i - 1]))
                i--;
            float value = float.Parse(text.Substring(0, i), CultureInfo.InvariantCulture);
            string suffix = text.Substring(i);
            ComplexUnitType unit = suffix == "dp" || suffix == "dip" ? ComplexUnitType.Dip : ComplexUnitType.Px;
            return ApplyDimension(unit, value, Resources.System.DisplayMetrics);
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }
}
