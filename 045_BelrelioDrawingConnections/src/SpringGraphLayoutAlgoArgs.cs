/*
 * Bundles the spring settings: the iteration cap, the minimum rest length, the force below which
 * the layout counts as settled, and the multiplier that turns the two vertex radii added together
 * into a rest length.
 */
namespace Belrelio.Drawing.Connections
{
    class SpringGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        public SpringGraphLayoutAlgoArgs(int maxIterCount, double minUnit, double maxForceForIdleness, double normalDistanceMultiplier)
        {
            MaxIterCount = maxIterCount;
            MinUnit = minUnit;
            MaxForceForIdleness = maxForceForIdleness;
            NormalDistanceMultiplier = normalDistanceMultiplier;
        }

        public int MaxIterCount { get; set; }
        public double MinUnit { get; set; }
        public double MaxForceForIdleness { get; set; }
        public double NormalDistanceMultiplier { get; set; }
    }
}
