/*
 * Draws a connection as a polyline: from the start to a control point beside it, across to a
 * control point beside the end, and into the end. Both control points are shifted by Displacement
 * along the unit vector perpendicular to the start-to-end line, and each end cap is angled along
 * its own end segment. The middle point is recalculated when either end or Displacement changes.
 */
using System.ComponentModel;
using System.Windows;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.AssociationRole")]
	public class UmlAssociationRole : TextConnectionBase, ISupportCaps
	{
		#region Dependency properties
		/// <summary>
		/// Default values are no start cap, Arrow4 at the end, and a displacement of 20.
		/// </summary>
		public static readonly AutomatedPropertyKey StartCapPropertyKey = new AutomatedPropertyKey(LineCap.Empty);
		public static readonly AutomatedPropertyKey EndCapPropertyKey = new AutomatedPropertyKey(LineCap.Arrow4);

		public static readonly AutomatedPropertyKey DisplacementPropertyKey = new AutomatedPropertyKey(20.0);
		#endregion Dependency properties

		#region CLR properties
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		[Styled(typeof(ISupportCaps))]
		public LineCap StartCap
		{
			get { return (LineCap)GetValue(StartCapPropertyKey); }
			set { SetValue(StartCapPropertyKey, value); }
		}
		[Styled(typeof(ISupportCaps))]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public LineCap EndCap
		{
			get { return (LineCap)GetValue(EndCapPropertyKey); }
			set { SetValue(EndCapPropertyKey, value); }
		}
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public double Displacement
		{
			get { return (double)GetValue(DisplacementPropertyKey); }
			set { SetValue(DisplacementPropertyKey, value); }
		}
		#endregion CLR properties

		/// <summary>
		/// When the ends are closer than 1e-9 this is empty, so both control points fall on the
		/// ends and the line draws straight.
		/// </summary>
		protected Vector2D PerVector
		{
			get
			{
				var direction = EndPoint - StartPoint;
				if (direction.Length < 1e-9)
					return Vector2D.Empty;
				return direction
					.Rotate(GeometryUtilities.HalfPi)
					.GetNormalized();
			}
		}
		protected Vector2D ControlPoint1
		{
			get { return StartPoint + PerVector*Displacement; }
		}
		protected Vector2D ControlPoint2
		{
			get { return EndPoint + PerVector * Displacement; }
		}

		public Vector2D MiddleControlPoint
		{
			get
			{
				// For start (0,0), end (100,0), Displacement 20 and a perpendicular of (0,1), this
				// gives (50,20).
				return (StartPoint + EndPoint)/2 + PerVector*Displacement;
			}
			set
			{
				var perVector = PerVector;
				if (perVector.Length < 1e-9)
					return;
				// The product of the offset with the unit perpendicular is its signed distance
				// from the start-to-end line; value (50,20) with perpendicular (0,1) sets 20. When
				// the ends coincide the set does nothing.
				Displacement = (value - StartPoint)*perVector;
			}
		}

		public override Rectangle2D GetBoundingBox()
		{
			// The bounds include both control points, so the displaced segment lies inside them.
			return GeometryUtilities.CalculateBounds(new[] {StartPoint, ControlPoint1, ControlPoint2, EndPoint});
		}

		public void CalculateMiddlePoint()
		{
			// The average of the control points equals the MiddleControlPoint getter's value.
			MiddlePoint = (ControlPoint1 + ControlPoint2)/2;
		}

		private double GetStartAngle()
		{
			// Uses the direction from the first control point back to the start, so the cap lines
			// up with the first segment.
			return GeometryUtilities.ConvertToDegrees((StartPoint - ControlPoint1).Angle);
		}
		private double GetEndAngle()
		{
			return GeometryUtilities.ConvertToDegrees((EndPoint - ControlPoint2).Angle);
		}

		private DrawingPathGeometry GetGeometry()
		{
			var result = new DrawingPathGeometry(StartPoint, false, false);
			result.AddPolyLine(new [] { ControlPoint1, ControlPoint2, EndPoint});

			return result;
		}

		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawGeometry(context, GetGeometry(), Stroke);

			this.DrawLineCap(context, StartCap, StartPoint, GetStartAngle());
			this.DrawLineCap(context, EndCap, EndPoint, GetEndAngle());

			this.DrawText(context);
		}
		#endregion Drawing
		protected override void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The middle point is recomputed when an end moves or when Displacement
			// changes.
			if (args.PropertyName == "StartPoint" || args.PropertyName == "EndPoint" || args.PropertyName == "Displacement")
			{
				CalculateMiddlePoint();
			}
			base.OnPropertyChanged(args);
		}
	}
}
