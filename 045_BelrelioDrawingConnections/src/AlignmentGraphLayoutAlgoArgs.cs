/*
 * Carries settings for an alignment graph layout: separate X and Y indents, also exposed together
 * as one vector through Indent, plus an integer step.
 */
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    internal class AlignmentGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        public AlignmentGraphLayoutAlgoArgs(double xIndent, double yIndent, int step)
        {
            XIndent = xIndent;
            YIndent = yIndent;
            Step = step;
        }

        public double XIndent { get; set; }

        public double YIndent { get; set; }

        public int Step { get; set; }

        public Vector2D Indent => new Vector2D(this.XIndent, this.YIndent);
    }
}
