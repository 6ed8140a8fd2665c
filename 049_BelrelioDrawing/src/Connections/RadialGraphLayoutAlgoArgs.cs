/*
 * Options for the radial layout; RadiusMultiplier scales the summed vertex R into a ring's radius.
 */
namespace Belrelio.Drawing.Connections;

class RadialGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
{
    public double RadiusMultiplier { get; set; }

    public RadialGraphLayoutAlgoArgs(double radiusMultiplier)
    {
        RadiusMultiplier = radiusMultiplier;
    }
}
