/*
 * Final node: a black ring between radius R and 0.9R around the centre, plus a filled black disc
 * of radius 0.7R, where R is half the shorter side.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.FinalNode.
    /// </summary>
    [StoredClass("Uml.FinalNode")]
    public class UmlFinalNode : TextBlockBase
    {
        /// <summary>
        /// E.g. 40 by 30 gives R 15, R1 13.5 and R2 10.5.
        /// </summary>
        protected double R => Math.Min(Size.X, Size.Y) / 2;
        protected double R1 => R * 0.9;
        protected double R2 => R * 0.7;

        protected override void DrawContent(IDrawingContext context)
        {
            // Both circles go into one geometry group, which is drawn with a single black fill.
            DrawingGeometryGroup geometry = new();
            geometry.Add(new DrawingEllipseGeometry(Size/2 - new Vector2D(R,R),new Vector2D(R,R)*2));
            geometry.Add(new DrawingEllipseGeometry(Size/2 - new Vector2D(R1,R1), new Vector2D(R1,R1)*2));
            this.DrawGeometry(context, geometry, FillPattern.Black);
            this.DrawEllipseByCenter(context, Size/2,new Vector2D(R2,R2),FillPattern.Black);
        }
    }
}
