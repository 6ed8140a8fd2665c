/*
 * Draws a UML lifeline connection as a dotted polyline from StartPoint through two control points
 * to EndPoint. Control points are stored relative to the start-to-end segment: X is a fraction
 * along it and Y a distance along its unit perpendicular, so the points follow when the ends move.
 * The absolute properties convert between the two forms. OnPropertyChanged keeps MiddlePoint at
 * the midpoint of the two control points whenever either one or either end changes.
 */
using System;
using Belrelio.ComponentModel.Extensibility;
using Belrelio.Drawing;
using Belrelio.Resources;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Lifeline")]
    public class UmlLifeline : TextConnectionBase
    {
        [UpdatesVisuals]
        [AutomatedProperty (IsNotNull = true)]
        public Vector2D RelativeControlPoint1
        {
            get { return (Vector2D)GetValue(RelativeControlPoint1PropertyKey); }
            set { SetValue(RelativeControlPoint1PropertyKey, value); }
        }
        /// <summary>
        /// By default the points sit at one third and two thirds along the segment, 20 units to the
        /// side.
        /// </summary>
        public static readonly AutomatedPropertyKey RelativeControlPoint1PropertyKey = new AutomatedPropertyKey(new Vector2D (1.0/3, 20));

        [UpdatesVisuals]
        [AutomatedProperty (IsNotNull = true)]
        public Vector2D RelativeControlPoint2
        {
            get { return (Vector2D)GetValue(RelativeControlPoint2PropertyKey); }
            set { SetValue(RelativeControlPoint2PropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey RelativeControlPoint2PropertyKey = new AutomatedPropertyKey(new Vector2D (2.0/3, 20));

        private Vector2D OxVector
        {
            get { return EndPoint - StartPoint; }
        }

        private Vector2D OyVector
        {
            // This is a unit vector a quarter turn from the segment. It is empty when the ends
            // coincide, which puts both control points on StartPoint.
            get { return OxVector.Length >= 1e-9 ? OxVector.Rotate(Math.PI/2).GetNormalized() : Vector2D.Empty; }
        }

        public Vector2D AbsoluteContolPoint1
        {
            // Example: start (0,0), end (90,0) and relative (1/3, 20) give (30,0) plus 20 units
            // along OyVector.
            get { return StartPoint + OxVector * RelativeControlPoint1.X + OyVector * RelativeControlPoint1.Y; }
            set
            {

                // Nothing is set when the ends coincide, since the fraction would divide by a zero
                // length.
                if (OxVector.Length < 1e-9) return;
                var vector = value - StartPoint;
                // This inverts the getter: the dot product with the unit axis divided by the
                // length gives the fraction, and the dot product with OyVector gives the side
                // distance.
                RelativeControlPoint1 = new Vector2D (vector * OxVector.GetNormalized()/OxVector.Length, vector*OyVector);
            }
        }

        public Vector2D AbsoluteContolPoint2
        {
            get { return StartPoint + OxVector * RelativeControlPoint2.X + OyVector * RelativeControlPoint2.Y; }
            set
            {
                if (OxVector.Length < 1e-9) return;
                var vector = value - StartPoint;
                RelativeControlPoint2 = new Vector2D (vector*OxVector.GetNormalized()/OxVector.Length, vector*OyVector);
            }
        }

        public override Rectangle2D GetBoundingBox()
        {
            // Covers the ends and both control points, so the whole drawn polyline is inside.
            return GeometryUtilities.CalculateBounds(new[] { StartPoint, AbsoluteContolPoint1, AbsoluteContolPoint2, EndPoint });
        }

        public void CalculateMiddlePoint()
        {
            // MiddlePoint is the average of the two control points; for example, (30,20) and
            // (60,20) give (45,20).
            MiddlePoint = (AbsoluteContolPoint1 + AbsoluteContolPoint2)/2;
        }

        private DrawingPathGeometry GetGeometry()
        {
            var res = new DrawingPathGeometry(StartPoint, false, false);
            res.AddPolyLine (new[]{AbsoluteContolPoint1, AbsoluteContolPoint2, EndPoint});
            return res;
        }

        public void ResetControlPoints()
        {
            // Resets to 40 units to the side, not the 20 used by the key defaults.
            RelativeControlPoint1 = new Vector2D (1.0/3, 40);
            RelativeControlPoint2 = new Vector2D (2.0/3, 40);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The path is stroked with a dotted pen of StrokeWidth. The text is drawn afterwards,
            // so it sits on top of the line.
            context.DrawGeometry(GetGeometry(), Stroke, new Pen (Stroke, StrokeWidth, LinePattern.Dot));
            this.DrawText(context);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Property names are compared as strings, so renaming any of these four properties
            // means updating this list. The middle point is recomputed before the base handler
            // runs.
            if (args.PropertyName == "RelativeControlPoint1" || args.PropertyName == "RelativeControlPoint2" || args.PropertyName == "StartPoint" || args.PropertyName == "EndPoint")
            {
                CalculateMiddlePoint();
            }
            base.OnPropertyChanged(args);
        }
    }
}
