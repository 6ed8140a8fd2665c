using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.DocumentShape")]
    public class DocumentShape : TextBlockBase
    {
        /// <summary>
        /// The fold size is 20% of the shorter side. For example, a 100x60 shape has a fold of 12.
        /// </summary>
        protected double AbsoluteDisplacement
        {
            get
            {
                return Math.Min(Size.X, Size.Y) * 0.2;
            }
        }

        /// <summary>
        /// The outline has its top-right corner cut off by the fold.
        /// </summary>
        private List<Vector2D> GetPointsBody()
        {
            List<Vector2D> points = new List<Vector2D>();
            points.Add(new Vector2D(0, 0));
            points.Add(new Vector2D(Size.X - AbsoluteDisplacement, 0));
            points.Add(new Vector2D(Size.X, AbsoluteDisplacement));
            points.Add(new Vector2D(Size.X, Size.Y));
            points.Add(new Vector2D(0, Size.Y));
            return points;
        }

        /// <summary>
        /// The folded triangle fits into the corner that was cut off the body outline.
        /// </summary>
        private List<Vector2D> GetPointsCorner()
        {
            List<Vector2D> points = new List<Vector2D>();
            points.Add(new Vector2D(Size.X - AbsoluteDisplacement, 0));
            points.Add(new Vector2D(Size.X, AbsoluteDisplacement));
            points.Add(new Vector2D(Size.X - AbsoluteDisplacement, AbsoluteDisplacement));
            return points;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPointsBody());
            // The corner is drawn after the body so that it lies on top.
            this.DrawPolygon(context, GetPointsCorner());
        }
    }
}
