/*
 * Tuning values for the spring layout: the iteration cap, the minimum rest length, the force below
 * which iteration stops, and the multiplier on summed vertex R; the defaults are 1000, 40, 0.0001
 * and 2.
 */
namespace Belrelio.Drawing.Connections;

class SpringGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
{
    public int MaxIterCount { get; set; }
    public double MinUnit { get; set; }
    public double MaxForceForIdleness { get; set; }
    public double NormalDistanceMultiplier { get; set; }

    public SpringGraphLayoutAlgoArgs(int maxIterCount, double minUnit, 
        double maxForceForIdleness, double normalDistanceMultiplier)
    {
        MaxIterCount = maxIterCount;
        MinUnit = minUnit;
        MaxForceForIdleness = maxForceForIdleness;
        NormalDistanceMultiplier = normalDistanceMultiplier;
    }
}
