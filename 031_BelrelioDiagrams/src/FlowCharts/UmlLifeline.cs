/*
 * Dotted connection drawn as a polyline from StartPoint through two control points to EndPoint.
 * Each control point is stored relative to the line, with X as a fraction of the start-to-end
 * vector and Y as a sideways offset in absolute units along the unit perpendicular. The absolute
 * points are rebuilt from these values on each read, so moving an endpoint carries the control
 * points with it. MiddlePoint is recomputed as the midpoint of the two control points whenever
 * they or an endpoint change.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Lifeline.
    /// </summary>
    [StoredClass("Uml.Lifeline")]
    public class UmlLifeline : TextConnectionBase
    {
        /// <summary>
        /// The defaults put the control points at one and two thirds along the line, 20 units to
        /// the side.
        /// </summary>
        public static readonly AutomatedPropertyKey RelativeControlPoint1PropertyKey = new(new Vector2D(1.0 / 3, 20));
        public static readonly AutomatedPropertyKey RelativeControlPoint2PropertyKey = new(new Vector2D(2.0 / 3, 20));

        [AutomatedProperty(IsNotNull = true), UpdatesVisuals]
        public Vector2D RelativeControlPoint1
        {
            get => (Vector2D)GetValue(RelativeControlPoint1PropertyKey);
            set => SetValue(RelativeControlPoint1PropertyKey,value);
        }

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Vector2D RelativeControlPoint2
        {
            get => (Vector2D)GetValue(RelativeControlPoint2PropertyKey);
            set => SetValue(RelativeControlPoint2PropertyKey,value);
        }

        private Vector2D OxVector => EndPoint - StartPoint;

        private Vector2D OyVector
        {
            get
            {
                // A zero-length line has no perpendicular, so the zero vector is used and the Y
                // offsets have no effect.
                if (OxVector.Length >= 1e-9)
                    return OxVector.Rotate(Math.PI/2).GetNormalized();
                return Vector2D.Empty;
            }
        }

        public Vector2D AbsoluteContolPoint1
        {
            // E.g. start (0,0), end (30,0) and relative (1/3, 20) give (10,0) moved 20 units along
            // the unit perpendicular.
            get => StartPoint + OxVector * RelativeControlPoint1.X + OyVector * RelativeControlPoint1.Y;
            set
            {
                // The new value is ignored when the endpoints coincide, because there is no line
                // to measure it against.
                if (OxVector.Length < 1e-9)
                    return;
                Vector2D deltaVec = value - StartPoint;
                // X is the projection on the line direction divided by the line length, which
                // gives a fraction; Y is the projection on the unit perpendicular in absolute
                // units. Setting a point and reading it back gives the same point.
                RelativeControlPoint1 = new Vector2D(Vector2D.DotProduct(deltaVec, OxVector.GetNormalized()) / OxVector.Length, Vector2D.DotProduct(deltaVec, OyVector));
            }
        }

        public Vector2D AbsoluteContolPoint2
        {
            get => StartPoint + OxVector * RelativeControlPoint2.X + OyVector * RelativeControlPoint2.Y;
            set
            {
                // Uses the same guard and conversion as the first control point.
                if (OxVector.Length < 1e-9)
                    return;
                Vector2D deltaVec = value - StartPoint;
                RelativeControlPoint2 = new Vector2D(Vector2D.DotProduct(deltaVec, OxVector.GetNormalized()) / OxVector.Length, Vector2D.DotProduct(deltaVec, OyVector));
            }
        }

        /// <summary>
        /// Spans the two endpoints and both control points, so the whole drawn polyline is inside.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            return GeometryUtilities.CalculateBounds(new[] { StartPoint, AbsoluteContolPoint1, AbsoluteContolPoint2, EndPoint });
        }

        public void CalculateMiddlePoint()
        {
            // The midpoint of the two control points, not of the endpoints, so text placement
            // follows the bent middle segment.
            MiddlePoint = (AbsoluteContolPoint1 + AbsoluteContolPoint2) / 2;
        }

        private DrawingPathGeometry GetGeometry()
        {
            DrawingPathGeometry geometry = new(StartPoint, false);
            geometry.AddPolyLine(AbsoluteContolPoint1, AbsoluteContolPoint2, EndPoint);
            return geometry;
        }

        public void ResetControlPoints()
        {
            // A reset uses an offset of 40 and not the 20 of the property defaults.
            RelativeControlPoint1 = new Vector2D(1.0 / 3, 40);
            RelativeControlPoint2 = new Vector2D(2.0 / 3, 40);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The pen is always built here as dotted with round caps and joins, from the current
            // stroke and width.
            context.DrawGeometry(GetGeometry(), null, new Pen(Stroke, StrokeWidth, LinePattern.Dot, 0, StrokeCap.Round, StrokeJoin.Round));
            this.DrawText(context);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // StartPoint and EndPoint are in this list because they move the absolute control
            // points as well.
            if (propertyName is("RelativeControlPoint1" or "RelativeControlPoint2" or "StartPoint" or "EndPoint"))
            {
                CalculateMiddlePoint();
            }
            base.OnPropertyChanged(propertyName);
        }
    }
}
