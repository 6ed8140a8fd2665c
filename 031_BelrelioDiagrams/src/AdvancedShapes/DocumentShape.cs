/*
 * Draws a document icon: a rectangle whose top-right corner is cut off diagonally, with a
 * triangular fold drawn over the cut. CornerX and CornerY are fractions of the shorter side. They
 * set how far the cut runs along the top edge and down the right edge.
 */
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
        /// Uses a fixed 0.2 of the shorter side and ignores CornerX and CornerY.
        /// </summary>
        protected double AbsoluteDisplacement
        {
            get
            {
                return Math.Min(Size.X, Size.Y) * 0.2;
            }
        }

        /// <summary>
        /// Defaults to 0.2; the CornerY key below has the same default.
        /// </summary>
        public static readonly AutomatedPropertyKey CornerXPropertyKey = new AutomatedPropertyKey(0.2);

        /// <summary>
        /// The fold's width as a fraction of the shorter side, 0 to 1.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public double CornerX
        {
            get { return (double)GetValue(CornerXPropertyKey); }
            set { SetValue(CornerXPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey CornerYPropertyKey = new AutomatedPropertyKey(0.2);

        /// <summary>
        /// The fold's height as a fraction of the shorter side, 0 to 1.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public double CornerY
        {
            get { return (double)GetValue(CornerYPropertyKey); }
            set { SetValue(CornerYPropertyKey, value); }
        }

        /// <summary>
        /// Both displacements scale by the shorter side. For example, at Size 100×60 with CornerX
        /// 0.2, the cut starts 12 units left of the right edge.
        /// </summary>
        public double AbsoluteDisplacementX
        {
            get { return Math.Min(Size.X, Size.Y) * CornerX; }
        }

        public double AbsoluteDisplacementY
        {
            get { return Math.Min(Size.X, Size.Y) * CornerY; }
        }

        /// <summary>
        /// Five corners clockwise from the top-left. The second and third points are the ends of
        /// the diagonal cut.
        /// </summary>
        private List<Vector2D> GetPointsBody()
        {
            List<Vector2D> points = new List<Vector2D>();
            points.Add(new Vector2D(0, 0));
            points.Add(new Vector2D(Size.X - AbsoluteDisplacementX, 0));
            points.Add(new Vector2D(Size.X, AbsoluteDisplacementY));
            points.Add(new Vector2D(Size.X, Size.Y));
            points.Add(new Vector2D(0, Size.Y));
            return points;
        }

        /// <summary>
        /// The fold triangle shares the cut's two ends. Its third point is the inner corner where
        /// the two displacements meet.
        /// </summary>
        private List<Vector2D> GetPointsCorner()
        {
            List<Vector2D> points = new List<Vector2D>();
            points.Add(new Vector2D(Size.X - AbsoluteDisplacementX, 0));
            points.Add(new Vector2D(Size.X, AbsoluteDisplacementY));
            points.Add(new Vector2D(Size.X - AbsoluteDisplacementX, AbsoluteDisplacementY));
            return points;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The body is drawn first so that the fold polygon paints over it.
            this.DrawPolygon(context, GetPointsBody());
            this.DrawPolygon(context, GetPointsCorner());
        }
    }
}
