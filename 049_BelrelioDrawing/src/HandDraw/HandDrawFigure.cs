/*
 * Base for recognized hand-drawn shapes, built only inside the assembly. Calculate stores the
 * stroke's bounds, closed flag and accuracy, then asks the subclass for its deviation from the
 * ideal shape. Process passes the concrete figure to a visitor.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
    public abstract class HandDrawFigure
    {
        protected abstract double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints);

        internal HandDrawFigure()
        {
        }

        public Rectangle2D Bounds { get; private set; }
        public bool IsClosed { get; private set; }
        public double Deviation { get; private set; }
        public double Accuracy { get; private set; }

        internal void Calculate(IList<Vector2D> points, IList<Vector2D> polygonPoints, Rectangle2D bounds, bool isClosed, double accuracy)
        {
            IsClosed = isClosed;
            Bounds = bounds;
            Accuracy = accuracy;
            // Must run last: CalculateDeviation overrides read IsClosed and Bounds, so those have
            // to be set first.
            Deviation = CalculateDeviation(points, polygonPoints);
        }

        public abstract void Process(IHandDrawFigureProcessor processor);
    }
}
