/*
 * Makes a linear gradient fill for each index from a start and an end color generator at one fixed
 * angle.
 */
namespace Belrelio.Drawing;

public class LinearFillGenerator : FillGenerator
{
    public LinearFillGenerator()
    {

    }
    public LinearFillGenerator(ColorGenerator startColorGenerator, ColorGenerator endColorGenerator, double angle)
    {
        StartColorGenerator = startColorGenerator;
        EndColorGenerator = endColorGenerator;
        Angle = angle;
    }

    public ColorGenerator StartColorGenerator { get; set; }
    public ColorGenerator EndColorGenerator { get; set; }
    public double Angle { get; set; }
    /// <summary>
    /// Both generators are asked for the same index. After the parameterless constructor both must
    /// be set before GetFill is called, because they are called directly.
    /// </summary>
    public override FillPattern GetFill(int index)
    {
        return new LinearFill(StartColorGenerator.GetColor(index),
            EndColorGenerator.GetColor(index),
            Angle);
    }
}
