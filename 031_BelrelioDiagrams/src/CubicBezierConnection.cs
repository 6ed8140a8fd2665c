/*
 * Draws a connection as a cubic Bezier curve that passes through two user-set points.
 * ControlPoint1 and ControlPoint2 lie on the curve at one third and two thirds of its parameter.
 * The BezierControlPoint properties convert them into the standard Bezier handles, which are used
 * for drawing, the bounding box, the cap angles and the middle point. Changing either control
 * point or either end recomputes MiddlePoint before the change is passed on to the base class.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Drawing.Connections;
using System.ComponentModel;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Соединение - кубическая кривая Безье
    /// </summary>
    [StoredClass("Diagrams.CubicBezierConnection")]
    public class CubicBezierConnection : TextConnectionBase, ISupportCaps
    {
        [Styled(typeof(ISupportCaps))]
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public LineCap StartCap
        {
            get { return (LineCap)GetValue(StartCapPropertyKey); }
            set { SetValue(StartCapPropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey StartCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportCaps))]
        public LineCap EndCap
        {
            get { return (LineCap)GetValue(EndCapPropertyKey); }
            set { SetValue(EndCapPropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey(LineCap.Arrow4);

        /// <summary>
        /// This is a point the curve passes through at t = 1/3, not a Bezier handle; ControlPoint2
        /// is the point at t = 2/3.
        /// </summary>
        [AutomatedProperty(IsNotNull=true)]
        [UpdateConnections]
        [UpdatesVisuals]
        public Vector2D ControlPoint1
        {
            get { return (Vector2D)GetValue(ControlPoint1PropertyKey); }
            set { SetValue(ControlPoint1PropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey ControlPoint1PropertyKey = new AutomatedPropertyKey(Vector2D.Empty);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdateConnections]
        public Vector2D ControlPoint2
        {
            get { return (Vector2D)GetValue(ControlPoint2PropertyKey); }
            set { SetValue(ControlPoint2PropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey ControlPoint2PropertyKey = new AutomatedPropertyKey(Vector2D.Empty);

        public Vector2D BezierControlPoint1
        {
            get
            {
                // Subtracting the endpoint terms of B(1/3) and scaling by 4.5 leaves a = 2·P1 +
                // P2, and likewise b = P1 + 2·P2 from B(2/3), so P1 = (2a − b)/3. Example: start
                // (0,0), end (3,0) and points (1,1) and (2,1) give a = (4, 4.5), b = (5, 4.5) and
                // P1 = (1, 1.5).
                var a = 4.5 * (ControlPoint1 - 8.0 / 27.0 * StartPoint - 1.0 / 27.0 * EndPoint);
                var b = 4.5 * (ControlPoint2 - 1.0 / 27.0 * StartPoint - 8.0 / 27.0 * EndPoint);
                return (2.0 * a - b) / 3.0;
            }
        }

        public Vector2D BezierControlPoint2
        {
            get
            {
                var a = 4.5 * (ControlPoint1 - 8.0 / 27.0 * StartPoint - 1.0 / 27.0 * EndPoint);
                var b = 4.5 * (ControlPoint2 - 1.0 / 27.0 * StartPoint - 8.0 / 27.0 * EndPoint);
                // Uses the same a and b as above; solving for the second handle gives P2 = (2b −
                // a)/3, which is (2, 1.5) in the example.
                return (2.0 * b - a) / 3.0;
            }
        }

        public override Rectangle2D GetBoundingBox()
        {
            return GeometryUtilities.GetCubicBezierBoundingBox(this.StartPoint, this.BezierControlPoint1, this.BezierControlPoint2, this.EndPoint, 50);
        }

        private double GetStartAngle()
        {
            // Takes the tangent direction at the start, pointing outward from the curve, from the
            // first handle toward StartPoint.
            return GeometryUtilities.ConvertToDegrees((this.StartPoint - this.BezierControlPoint1).Angle);
        }

        private double GetEndAngle()
        {
            return GeometryUtilities.ConvertToDegrees((this.EndPoint - this.BezierControlPoint2).Angle);
        }

        /// <summary>
        /// Получить геометрию линии
        /// </summary>
        /// <returns></returns>
        private DrawingPathGeometry GetGeometry()
        {
            DrawingPathGeometry geom = new DrawingPathGeometry(StartPoint, false, false);
            geom.AddCubicBezier(BezierControlPoint1, BezierControlPoint2, EndPoint);
            return geom;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawGeometry(context, GetGeometry(), Stroke);
            this.DrawLineCap(context, StartCap, StartPoint, GetStartAngle());
            this.DrawLineCap(context, EndCap, EndPoint, GetEndAngle());
            this.DrawText(context);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Names are compared as strings, so MiddlePoint is recalculated before the base class
            // handles the change, and other properties leave it as it is.
            if (args.PropertyName == "ControlPoint1" || args.PropertyName == "ControlPoint2" || args.PropertyName == "StartPoint" || args.PropertyName == "EndPoint")
                this.CalculateMiddlePoint();

            base.OnPropertyChanged(args);
        }

        public void CalculateMiddlePoint()
        {
            // This is the Bezier value at t = 1/2 with weights 1/8, 3/8, 3/8 and 1/8; in the
            // example above it is (1.5, 1.125).
            this.MiddlePoint = this.StartPoint / 8.0 + 0.375 * this.BezierControlPoint1 + 0.375 * this.BezierControlPoint2 + EndPoint / 8.0;
        }
    }
}
