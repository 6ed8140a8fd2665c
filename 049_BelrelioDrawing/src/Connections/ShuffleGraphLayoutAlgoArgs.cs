/*
 * Holds the factor by which the random-placement box is scaled around its centre; 1 keeps the box
 * unchanged.
 */
namespace Belrelio.Drawing.Connections;

class ShuffleGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
{
    public ShuffleGraphLayoutAlgoArgs(double increaseBoundsFactor)
    {
        IncreaseBoundsFactor = increaseBoundsFactor;
    }

    public double IncreaseBoundsFactor { get; set; }
}
