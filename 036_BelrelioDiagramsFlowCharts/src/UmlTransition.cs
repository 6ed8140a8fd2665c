/*
 * Draws a UML transition as a cubic Bezier from StartPoint to EndPoint, with both control points
 * pushed sideways by the chord turned a quarter turn. Line caps are optional at either end, and
 * the connection text is drawn last. ConnectionCapKind chooses which of StartCap and EndCap are
 * drawn, and the defaults draw only the Arrow4 end cap. MiddlePoint is recomputed from the control
 * points whenever an endpoint changes.
 */
using System;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Transition")]
    public class UmlTransition : TextConnectionBase, ISupportCaps
    {
        public static readonly AutomatedPropertyKey StartCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);
        public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey(LineCap.Arrow4);
        public static readonly AutomatedPropertyKey ConnectionCapKindPropertyKey = new AutomatedPropertyKey(UmlTransitionCapKind.EndCap);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportCaps))]
        public LineCap StartCap
        {
            get { return (LineCap)GetValue(StartCapPropertyKey); }
            set { SetValue(StartCapPropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportCaps))]
        public LineCap EndCap
        {
            get { return (LineCap)GetValue(EndCapPropertyKey); }
            set { SetValue(EndCapPropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public UmlTransitionCapKind ConnectionCapKind
        {
            get { return (UmlTransitionCapKind)GetValue(ConnectionCapKindPropertyKey); }
            set { SetValue(ConnectionCapKindPropertyKey, value); }
        }

        /// <summary>
        /// Both controls lie one chord length off the chord, so the curve's midpoint bows three
        /// quarters of that: with ends 10 apart the controls sit 10 off the chord and the curve's
        /// midpoint 7.5 off it.
        /// </summary>
        protected Vector2D BezierControlPoint1 { get { return StartPoint + (EndPoint - StartPoint).Rotate(Math.PI / 2); } }
        protected Vector2D BezierControlPoint2 { get { return EndPoint + (EndPoint - StartPoint).Rotate(Math.PI / 2); } }


        public override Rectangle2D GetBoundingBox()
        {
            // The box spans the endpoints and both control points, whose hull contains the curve.
            return GeometryUtilities.CalculateBounds(new[] { StartPoint, BezierControlPoint1, BezierControlPoint2, EndPoint });
        }

        public void CalculateMiddlePoint()
        {
            // Places MiddlePoint midway between the control points, one chord length off the
            // chord's midpoint and beyond the curve's own midpoint.
            MiddlePoint = (BezierControlPoint1 + BezierControlPoint2) / 2;
        }

        private double GetStartAngle()
        {
            // Direction from the first control point to StartPoint, the reverse of the curve's
            // start tangent, in degrees.
            return GeometryUtilities.ConvertToDegrees((StartPoint - BezierControlPoint1).Angle);
        }

        private double GetEndAngle()
        {
            // The curve's tangent at EndPoint, pointing onward past the end, in degrees.
            return GeometryUtilities.ConvertToDegrees((EndPoint - BezierControlPoint2).Angle);
        }

        private DrawingPathGeometry GetGeometry()
        {
            var geometry = new DrawingPathGeometry(StartPoint, false, false);
            geometry.AddCubicBezier(BezierControlPoint1, BezierControlPoint2, EndPoint);
            return geometry;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawGeometry(context, GetGeometry(), Stroke);

            // StartCap and BothCap draw the start cap, EndCap and BothCap draw the end cap, and
            // any other value draws neither.
            if (ConnectionCapKind == UmlTransitionCapKind.StartCap || ConnectionCapKind == UmlTransitionCapKind.BothCap)
            {
                this.DrawLineCap(context, StartCap, StartPoint, GetStartAngle());
            }

            if (ConnectionCapKind == UmlTransitionCapKind.EndCap || ConnectionCapKind == UmlTransitionCapKind.BothCap)
            {
                this.DrawLineCap(context, EndCap, EndPoint, GetEndAngle());
            }

            this.DrawText(context);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Endpoint changes recompute MiddlePoint before the base handles the event, so the
            // base already sees the new value. The match is by the property name as a string.
            if (args.PropertyName == "StartPoint" || args.PropertyName == "EndPoint")
            {
                CalculateMiddlePoint();
            }

            base.OnPropertyChanged(args);
        }
    }
}
