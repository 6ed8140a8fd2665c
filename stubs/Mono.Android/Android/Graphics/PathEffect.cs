// Stand-in for Android's android.graphics.PathEffect and DashPathEffect (Mono.Android's Android.Graphics.PathEffect,
// DashPathEffect): called members only, handed on to SkiaSharp's SKPathEffect.
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Base of the effects that change a path before it is stroked.
    /// </summary>
    public class PathEffect
    {
        internal SKPathEffect SKPathEffect { get; set; }
    }

    /// <summary>
    /// Dashes: intervals alternate on and off lengths, starting phase into the pattern.
    /// </summary>
    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase)
        {
            SKPathEffect = SKPathEffect.CreateDash(intervals, phase);
        }
    }
}
