namespace Belrelio.Drawing;

/// <summary>
/// The indent of an outline row: a fixed width per nesting level.
/// </summary>
public class LevelToWidthConverter : ValueConverter<double, int>
{
    public double LevelWidth { get; set; } = 16;

    public override double Convert(int value)
    {
        return value * LevelWidth;
    }
}
