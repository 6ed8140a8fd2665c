/*
 * Fallback figure that keeps the raw stroke points unchanged when no shape is recognised. Process
 * hands it to the processor's unknown-figure overload.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Drawing.HandDraw
{
    public sealed class HandDrawUnknown : HandDrawFigure
    {
        public ReadOnlyCollection<Vector2D> Points { get; private set; }

        protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
        {
            // Stores the raw points rather than the corners, and scores double.MaxValue, so any
            // figure with a finite score rates better.
            Points = new ReadOnlyCollection<Vector2D>(points);
            return double.MaxValue;
        }

        public override void Process(IHandDrawFigureProcessor processor)
        {
            processor.Process(this);
        }
    }
}
