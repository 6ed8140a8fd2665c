using System;
using System.Linq;

namespace Belrelio
{
    /// <summary>
    /// Numeric helpers. Equal compares with an absolute tolerance, 1e-9 unless one is given.
    /// </summary>
    public static class MathUtilities
    {
        public static double Clamp(this double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static int Clamp(this int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static bool IsBetween(this double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        public static double Min(params double[] values)
        {
            return values.Min();
        }

        public static double Max(params double[] values)
        {
            return values.Max();
        }

        public static bool Equal(double a, double b, double tolerance = 1e-9)
        {
            return Math.Abs(a - b) <= tolerance;
        }

        /// <summary>
        /// Determinant of the 2x2 matrix given by rows.
        /// </summary>
        public static double Det(double a11, double a12,
                                 double a21, double a22)
        {
            return a11 * a22 - a12 * a21;
        }

        /// <summary>
        /// Determinant of the 3x3 matrix given by rows.
        /// </summary>
        public static double Det(double a11, double a12, double a13,
                                 double a21, double a22, double a23,
                                 double a31, double a32, double a33)
        {
            return a11 * Det(a22, a23, a32, a33)
                 - a12 * Det(a21, a23, a31, a33)
                 + a13 * Det(a21, a22, a31, a32);
        }
    }
}
