using System;

namespace Belrelio.Drawing;

/// <summary>
/// The zoom slider's scale: the natural log turns zoom into a linear slider value (1 maps to 0).
/// </summary>
public class ZoomConverter : ValueConverter<double, double>
{
    public override double Convert(double value)
    {
        return Math.Log(value);
    }

    public override double ConvertBack(double value)
    {
        var result = Math.Exp(value);
        // Snaps to exactly 1 when within 5% of 1.
        if (Math.Abs(result - 1) < 0.05)
        {
            result = 1;
        }
        return result;
    }
}
