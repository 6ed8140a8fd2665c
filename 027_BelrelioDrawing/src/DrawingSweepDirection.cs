/*
 * Arc sweep direction; the values 0 and 1 match the digits SvgSegmentBuilder writes as the SVG
 * sweep flag.
 */
namespace Belrelio.Drawing
{
    public enum DrawingSweepDirection
    {
        Counterclockwise = 0,
        Clockwise = 1
    }
}
