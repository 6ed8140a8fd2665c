/*
 * Holds a color as hue in degrees, saturation, value and alpha, and converts it to and from
 * RGBColor. ToArgb picks a 60-degree hue sector, puts chroma and an intermediate value into that
 * sector's channels, then raises all three by one offset. FromRgbColor reverses this from the
 * largest and smallest channel. Alpha is copied across unchanged in both directions.
 */
using System;
using System.Linq;

namespace Belrelio.Drawing
{
    public struct HSVColor
    {
        public HSVColor(double hue, double saturation, double value, double alpha = 1.0)
            : this()
        {
            Hue = hue;
            Saturation = saturation;
            Value = value;
            Alpha = alpha;
        }

        public double Hue { get; set; }
        public double Saturation { get; set; }
        public double Value { get; set; }
        public double Alpha { get; set; }
        public RGBColor ToArgb()
        {
            double red;
            double green;
            double blue;

            // Chroma is the gap between the largest and smallest channel, and x is the middle
            // channel before the offset. For example, hue 90, saturation 1 and value 1 give chroma
            // 1, hPrime 1.5 and x 0.5, so sector 1 yields red 0.5, green 1, blue 0.
            double chroma = Value * Saturation;
            double hPrime = Hue / 60.0;
            double x = chroma * (1.0 - Math.Abs((hPrime % 2.0) - 1.0));

            // The cast truncates toward zero, so hue 0 to just under 60 is sector 0. A hue of 420
            // or more, or -60 or less, reaches the throw.
            switch ((int)hPrime)
            {
                case 0:
                // Sector 6 covers hue 360 up to 420. Exactly 360 gives x 0, which produces the
                // same channels as hue 0.
                case 6:
                    red = chroma;
                    green = x;
                    blue = 0;
                    break;
                case 1:
                    red = x;
                    green = chroma;
                    blue = 0;
                    break;
                case 2:
                    red = 0;
                    green = chroma;
                    blue = x;
                    break;
                case 3:
                    red = 0;
                    green = x;
                    blue = chroma;
                    break;
                case 4:
                    red = x;
                    green = 0;
                    blue = chroma;
                    break;
                case 5:
                    red = chroma;
                    green = 0;
                    blue = x;
                    break;
                default:
                    throw new Exception();
            }

            // m raises every channel so the largest one equals Value. At saturation 0, chroma is 0
            // and all three channels equal Value.
            double m = Value - chroma;
            red += m;
            green += m;
            blue += m;
            return new RGBColor { Red = red, Green = green, Blue = blue, Alpha = Alpha };
        }

        public static HSVColor FromRgbColor(RGBColor rgb)
        {
            double red = rgb.Red;
            double green = rgb.Green;
            double blue = rgb.Blue;
            double max = Math.Max(Math.Max(red, blue), green);
            double min = Math.Min(Math.Min(red, blue), green);
            double chroma = max - min;
            double v = max;
            double hPrime = 0;

            // Equal channels mean a gray with no hue, so hue stays 0 and the division by a zero
            // chroma is skipped.
            if (chroma != 0)
            {
                if (max == red)
                {
                    hPrime = ((green - blue) / chroma);
                }
                else if (max == green)
                {
                    hPrime = ((blue - red) / chroma) + 2.0;
                }
                else // max == blue
                {
                    hPrime = ((red - green) / chroma) + 4.0;
                }
            }

            double h = hPrime * 60.0;
            // Only the red branch can go negative: (1, 0, 0.5) gives hPrime -0.5 and hue -30,
            // which wraps to 330.
            if (h < 0)
            {
                h += 360;
            }

            double s = 0.0;
            // Black has Value 0, so saturation stays 0 instead of dividing by zero.
            if (v != 0)
            {
                s = chroma / v;
            }
            return new HSVColor { Hue = h, Saturation = s, Value = v, Alpha = rgb.Alpha };
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}:{2}", Hue, Saturation, Value);
        }
    }
}
