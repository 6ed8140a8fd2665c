/*
 * Holds the font runs that make up one laid-out text line and derives its box and vertical metrics
 * from them. It takes the largest ascent, descent and leading among the runs so that runs in
 * different fonts share one baseline. Position is assigned later by the layout pass.
 */
namespace Belrelio.Drawing.Skia
{
    using System.Collections.Generic;
    using System.Linq;

    public class RichLine
    {
        public RichLine(List<FontRun> runs)
        {
            Runs = runs;
        }

        public Vector2D Position { get; set; }

        public Vector2D Size
        {
            get
            {
                // Width is the sum of the run widths and height is the tallest run. Like the
                // metric properties below, this relies on the runs having been measured, and LINQ
                // Max throws on an empty run list.
                return new Vector2D(Runs.Sum(r => r.Bounds.Width), Runs.Max(r => r.Bounds.Height));
            }
        }

        public double Leading
        {
            get
            {
                return Runs.Max(l => l.FontMetrics.Leading);
            }
        }

        public double Ascent
        {
            get
            {
                // Skia reports ascent as a negative distance above the baseline, so it is negated
                // to give a positive height.
                return Runs.Max(l => -l.FontMetrics.Ascent);
            }
        }

        public double Descent
        {
            get
            {
                return Runs.Max(l => l.FontMetrics.Descent);
            }
        }

        public List<FontRun> Runs { get; }

        public override string ToString()
        {
            return string.Join(" | ", Runs);
        }
    }
}
