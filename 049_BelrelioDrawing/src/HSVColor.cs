using System;
using System.Linq;
using Belrelio;
namespace Belrelio.Drawing;
/// <summary>
/// Represents color in HSV format.
/// </summary>
public struct HSVColor
{
    /// <summary>
    /// Alpha defaults to 1, so it is on a 0 to 1 scale rather than 0 to 255.
    /// </summary>
    public HSVColor(double hue, double saturation, double value, double alpha = 1.0)
        : this()
    {
        Hue = hue;
        Saturation = saturation;
        Value = value;
        Alpha = alpha;
    }
    /// <summary>
    /// Gets or sets the hue.
    /// </summary>
    /// <value>
    /// The hue.
    /// </value>
    public double Hue { get; set; }
    /// <summary>
    /// Gets or sets the saturation.
    /// </summary>
    /// <value>
    /// The saturation.
    /// </value>
    public double Saturation { get; set; }
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public double Value { get; set; }
    /// <summary>
    /// Gets or sets the alpha.
    /// </summary>
    /// <value>
    /// The alpha.
    /// </value>
    public double Alpha { get; set; }
    /// <summary>
    /// Converts HSV color to RGB format.
    /// </summary>
    /// <returns></returns>
    public RGBColor ToArgb()
    {
        // Standard HSV to RGB conversion: chroma c = V·S, and hh selects one of six 60° hue
        // sectors.
        double r, g, b;
        double c = Value * Saturation;
        // Hue is expected in degrees from 0 to 360; a negative hue or one of 420 or more reaches
        // the default case and throws.
        double hh = Hue / 60.0;
        double x = c * (1 - Math.Abs(hh % 2 - 1));
        double m;
        int sector = (int)hh;
        switch (sector)
        {
            case 0:
            // Sector 6 covers a hue of exactly 360 and is treated like 0.
            case 6:
                r = c;
                g = x;
                b = 0;
                break;
            case 1:
                r = x;
                g = c;
                b = 0;
                break;
            case 2:
                r = 0;
                g = c;
                b = x;
                break;
            case 3:
                r = 0;
                g = x;
                b = c;
                break;
            case 4:
                r = x;
                g = 0;
                b = c;
                break;
            case 5:
                r = c;
                g = 0;
                b = x;
                break;
            default:
                throw new Exception();
        }
        // m lifts all three channels so that the largest one equals Value; V=1, S=0.5 gives c=0.5
        // and m=0.5.
        m = Value - c;
        r = r + m;
        g = g + m;
        b = b + m;
        return new RGBColor
        {
            Red = r,
            Green = g,
            Blue = b,
            Alpha = Alpha,
        };
    }
    /// <summary>
    /// Creates from RGB color.
    /// </summary>
    /// <param name="rgb">The RGB.</param>
    /// <returns></returns>
    public static HSVColor FromRgbColor(RGBColor rgb)
    {
        // Channels are assumed to be on the same scale as Value; the result's Value is the largest
        // channel.
        double r = rgb.Red, g = rgb.Green, b = rgb.Blue;
        double max = Math.Max(Math.Max(r, b), g);
        double min = Math.Min(Math.Min(r, b), g);
        double delta = max - min;
        double V = max;
        double hue = 0;
        // Grey input (delta 0) keeps hue 0, which avoids dividing by zero.
        if (delta != 0)
        {
            if (max == r)
            {
                hue = (g - b) / delta;
            }
            else
            {
                if (max == g)
                {
                    hue = (b - r) / delta + 2;
                }
                else
                {
                    hue = (r - g) / delta + 4;
                }
            }
        }
        double H = hue * 60.0;
        // The red sector can give a negative hue when g is less than b; adding 360 keeps hue in
        // the range 0 to 360.
        if (H < 0)
        {
            H = H + 360;
        }
        double S = 0;
        // Black (V=0) gets saturation 0, which avoids dividing by zero.
        if (V != 0)
        {
            S = delta / V;
        }
        return new HSVColor
        {
            Hue = H,
            Saturation = S,
            Value = V,
            Alpha = rgb.Alpha,
        };
    }
    public override string ToString()
    {
        return string.Format("{0}:{1}:{2}", Hue, Saturation, Value);
    }
}
