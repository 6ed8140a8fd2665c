/*
 * Fallback figure that keeps the raw stroke as a read-only wrapper over the given list and reports
 * double.MaxValue. Points is set only when CalculateDeviation runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belrelio;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawUnknown : HandDrawFigure
    {
        public ReadOnlyCollection<Vector2D> Points { get; private set; }

        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            Points = new ReadOnlyCollection<Vector2D>(points);
            return double.MaxValue;
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
