/*
 * Draws a connection as one quadratic Bézier curve from StartPoint to EndPoint, with a cap at each
 * end and text on top. ControlPoint is a point the curve passes through; the real Bézier control
 * point is derived from it and drives the cap angles, bounding box and MiddlePoint, which is
 * refreshed whenever the curve moves.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.ComponentModel;

namespace Belrelio.Diagrams {
	[StoredClass("Diagrams.QuadraticBezierConnection")]
	public class QuadraticBezierConnection: TextConnectionBase, ISupportCaps {
		public static readonly AutomatedPropertyKey StartCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);
		public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey(LineCap.Arrow4);
		public static readonly AutomatedPropertyKey ControlPointPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);

		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		[Styled(typeof(ISupportCaps))]
		public LineCap StartCap {
			get { return (LineCap)GetValue(StartCapPropertyKey); }
			set { SetValue(StartCapPropertyKey, value); }
		}


		[Styled(typeof(ISupportCaps))]
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		public LineCap EndCap {
			get { return (LineCap)GetValue(EndCapPropertyKey); }
			set { SetValue(EndCapPropertyKey, value); }
		}

		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		[UpdateConnections]
		public Vector2D ControlPoint {
			get { return (Vector2D)GetValue(ControlPointPropertyKey); }
			set { SetValue(ControlPointPropertyKey, value); }
		}

		/// <summary>
		/// Chosen so the curve passes through ControlPoint at t = 0.5: B(0.5) = S/4 + P/2 + E/4
		/// gives P = 2C - S/2 - E/2; start (0,0), end (100,0) and ControlPoint (50,20) give
		/// (50,40).
		/// </summary>
		public Vector2D BezierControlPoint {
			get {
				return 2 * ControlPoint - StartPoint / 2 - EndPoint / 2;
			}
		}

		public override Rectangle2D GetBoundingBox() {
			return GeometryUtilities.GetQuadraticBezierBoundingBox(StartPoint, BezierControlPoint, EndPoint, 50);
		}

		/// <summary>
		/// Angle in degrees of the vector from the derived control point to StartPoint, the curve's
		/// outward direction at its start.
		/// </summary>
		private double GetStartAngle() {
			return GeometryUtilities.ConvertToDegrees((StartPoint - BezierControlPoint).Angle);
		}

		private double GetEndAngle() {
			return GeometryUtilities.ConvertToDegrees((EndPoint - BezierControlPoint).Angle);
		}

		/// <summary>
		/// Evaluates the curve at t = 0.6 with weights 0.16, 0.48 and 0.36; the example above gives
		/// (60, 19.2).
		/// </summary>
		public void CalculateMiddlePoint() {
			MiddlePoint = (1 - 0.6) * (1 - 0.6) * StartPoint + 2 * (1 - 0.6) * 0.6 * BezierControlPoint + 0.6 * 0.6 * EndPoint;
		}


		private DrawingPathGeometry GetGeometry() {
			var geom = new DrawingPathGeometry(StartPoint, false, false);
			geom.AddQuadraticBezier(BezierControlPoint, EndPoint);
			return geom;
		}


		protected override void DrawContent(IDrawingContext context) {
			this.DrawGeometry(context, GetGeometry(), Stroke);
			this.DrawLineCap(context, StartCap, StartPoint, GetStartAngle());
			this.DrawLineCap(context, EndCap, EndPoint, GetEndAngle());
			this.DrawText(context);
		}

		/// <summary>
		/// MiddlePoint is recomputed before the base handler runs, for the three properties that
		/// move the curve.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedEventArgs args) {
			if ( args.PropertyName == nameof(ControlPoint) || 
				 args.PropertyName == nameof(StartPoint) || 
				 args.PropertyName == nameof(EndPoint) )
				CalculateMiddlePoint();
			base.OnPropertyChanged(args);
		}
	}

}
