/*
 * Holds the factor by which the shuffle widens its sampling rectangle; 1 keeps the original
 * bounds.
 */
namespace Belrelio.Drawing.Connections
{
    class ShuffleGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        public ShuffleGraphLayoutAlgoArgs(double increaseBoundsFactor)
        {
            IncreaseBoundsFactor = increaseBoundsFactor;
        }

        public double IncreaseBoundsFactor { get; set; }
    }
}
