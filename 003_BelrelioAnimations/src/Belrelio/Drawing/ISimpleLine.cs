/*
 * Describes a line segment by its settable start and end coordinates.
 */
namespace Belrelio.Drawing
{
    public interface ISimpleLine
    {
        double StartX { get; set; }

        double StartY { get; set; }

        double EndX { get; set; }

        double EndY { get; set; }
    }
}
