// Stand-in for Android's android.util.TypedValue (Mono.Android's Android.Util.TypedValue, ComplexUnitType): called
// members only; dimensions convert with Resources.System's display metrics.
using System;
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
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }

        /// <summary>A layout dimension such as "12dp", "14sp" or "3px", in pixels.</summary>
        internal static float ParseDimension(string text)
        {
            text = text.Trim();
            int i = text.Length;
            while (i > 0 && char.IsLetter(text[i - 1]))
                i--;
            float value = float.Parse(text.Substring(0, i), CultureInfo.InvariantCulture);
            ComplexUnitType unit;
            switch (text.Substring(i))
            {
                case "dp":
                case "dip": unit = ComplexUnitType.Dip; break;
                case "sp": unit = ComplexUnitType.Sp; break;
                case "pt": unit = ComplexUnitType.Pt; break;
                case "in": unit = ComplexUnitType.In; break;
                case "mm": unit = ComplexUnitType.Mm; break;
                default: unit = ComplexUnitType.Px; break;
            }
            return ApplyDimension(unit, value, Resources.System.DisplayMetrics);
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }
}
