using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// BPMN2 data store text block.
    /// </summary>
    [StoredClass("Bpmn2.DataStore")]
    public class Bpmn2DataStore : TextBlockBase
    {
        /// <summary>
        /// Gets Height / 9. The displacement is the distance between the
        /// small upper oval and the wide lower one.
        /// </summary>
        protected double Displacement
        {
            get
            {
                // Grows with height; for example a height of 90 gives a displacement of 10.
                return Size.Y / 9;
            }
        }

        /// <summary>
        /// Gets smaller value between 4px and height between small and lower wide ovals. This is used
        /// to draw a double line but it may be void if the displacement is too small.
        /// </summary>
        protected double Clearance
        {
            get
            {
                // Capped at 4, so with height 18 the displacement is 2 and the clearance is 2;
                // small shapes squeeze the rim lines together.
                return Math.Min(Displacement, 4);
            }
        }

        /// <summary>
        /// Gets default margins for the internal text placed in the memo block.
        /// </summary>
        public override Margins DefaultTextMargins
        {
            get
            {
                // Top margin adds the displacement so text starts below the upper oval.
                return new(4, 4, Displacement + 4, 4);
            }
        }

        /// <inheritdoc/>
        protected override void DrawContent(IDrawingContext context)
        {
            var h0 = Displacement;
            var w = Size.X;
            var h = Size.Y;
            // Corners of the cylinder body, inset by the displacement from top and bottom.
            var a = new Vector2D[] {new(0, h0), new(0, h - h0), new(w, h - h0), new(w, h0) };
            var center = new Vector2D(Size.X / 2, Displacement);

            var geometry = new DrawingPathGeometry
            {
                StartPoint = a[0]
            };
            geometry.AddLine(a[1]);
            // Bottom edge is a half-ellipse around the top center, joining the lower-left corner
            // to the lower-right.
            geometry.AddArc(center, 180, 1, 0, a[2]);
            geometry.AddLine(a[3]);
            // The three arcs trace the top oval as a closed ellipse, drawn on top of the body
            // outline.
            geometry.AddArc(center, 180, 1, 1, a[0]);
            geometry.AddArc(center, 180, 1, 1, a[3]);
            geometry.AddArc(center, 180, 1, 1, a[0]);
            this.DrawGeometry(context, geometry);
            var clearance = new Vector2D(0, Clearance);
            // Two extra top arcs shifted down by one and two clearances draw the rim lines; with a
            // zero clearance they fall onto the top oval.
            this.DrawArc(context, a[0] + clearance, a[3] + clearance, 0, true, center.X, center.Y, 0, this.GetPen());
            this.DrawArc(context, a[0] + 2 * clearance, a[3] + 2 * clearance, 0, true, center.X, center.Y, 0, this.GetPen());
        }
    }
}
