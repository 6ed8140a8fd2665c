/*
 * Draws a rounded-rectangle callout whose pointer leaves one side and ends at ActualControlPoint.
 * GetSideNumber picks the side, and the matching point method returns eleven vertices in a fixed
 * role order that DrawContent walks: three straight sides joined by corner arcs, the pointed side,
 * then an arc back to the start. The same corner radius is reported as both minimum indents.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.EllipseCallout")]
	public class EllipseCallout : CalloutBase
	{

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="RoundRadius"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey RoundRadiusPropertyKey = new AutomatedPropertyKey();

		[UpdatesVisuals]
		[UpdateConnections]
		[AutomatedProperty(DefaultValue = 8d, IsNotNull = true)]
		public double RoundRadius
		{
			get { return (double)GetValue(RoundRadiusPropertyKey); }
			set { SetValue(RoundRadiusPropertyKey, value); }
		}


		/// <summary>
		/// The getter caps the radius at the smaller side times the larger indent: Size (100, 60)
		/// with indents 0.3 and 0.2 gives a cap of 18, so 8 stays 8 and 25 reads as 18. The setter
		/// limits the stored value to half the smaller side, here 30.
		/// </summary>
		public double AbsoluteRoundRadius
		{
			get
			{
				double d = Math.Max(ActualRightIndent, ActualLeftIndent);
				return MathUtilities.Clamp(RoundRadius, 0, Math.Min(Size.X, Size.Y) * d);
			}

			set
			{
				RoundRadius = MathUtilities.Clamp(value, 0, Math.Min(Size.X, Size.Y) / 2);
			}
		}


		protected override double MinLeftIndent()
		{
			return AbsoluteRoundRadius;
		}


		protected override double MinRightIndent()
		{
			return AbsoluteRoundRadius;
		}

		/// <summary>
		/// Pointer on the y=0 edge: vertices follow the x=0, y=h and x=w sides, then return along
		/// y=0 through the pointer; with width 100 and both indents 0.3 its base runs from x=70 to
		/// x=30.
		/// </summary>
		private List<Vector2D> GetUpPoints()
		{
			double w, h, x, y, R;
			w = Size.X;
			h = Size.Y;
			x = ActualControlPoint.X;
			y = ActualControlPoint.Y;
			R = AbsoluteRoundRadius;

			var points = new List<Vector2D>();
			points.Add(new Vector2D(0, R));
			points.Add(new Vector2D(0, h - R));
			points.Add(new Vector2D(R, h));
			points.Add(new Vector2D(w - R, h));
			points.Add(new Vector2D(w, h - R));
			points.Add(new Vector2D(w, R));
			points.Add(new Vector2D(w - R, 0));
			points.Add(new Vector2D(w * (1 - ActualLeftIndent), 0));
			points.Add(new Vector2D(x, y));
			points.Add(new Vector2D(w * ActualRightIndent, 0));
			points.Add(new Vector2D(R, 0));

			return points;
		}

		/// <summary>
		/// Same role order with the pointer on the x=0 edge, its base between h*ActualLeftIndent
		/// and h minus h*ActualRightIndent.
		/// </summary>
		private List<Vector2D> GetLeftPoints()
		{
			double w, h, x, y, R;
			w = Size.X;
			h = Size.Y;
			x = ActualControlPoint.X;
			y = ActualControlPoint.Y;
			R = AbsoluteRoundRadius;

			var points = new List<Vector2D>();
			points.Add(new Vector2D(R, h));
			points.Add(new Vector2D(w - R, h));
			points.Add(new Vector2D(w, h - R));
			points.Add(new Vector2D(w, R));
			points.Add(new Vector2D(w - R, 0));
			points.Add(new Vector2D(R, 0));
			points.Add(new Vector2D(0, R));
			points.Add(new Vector2D(0, h * ActualLeftIndent));
			points.Add(new Vector2D(x, y));
			points.Add(new Vector2D(0, h - h * ActualRightIndent));
			points.Add(new Vector2D(0, h - R));

			return points;
		}

		/// <summary>
		/// Pointer on the x=w edge; the straight sides start with the y=0 edge.
		/// </summary>
		private List<Vector2D> GetRightPoints()
		{
			double w, h, x, y, R;
			w = Size.X;
			h = Size.Y;
			x = ActualControlPoint.X;
			y = ActualControlPoint.Y;
			R = AbsoluteRoundRadius;

			var points = new List<Vector2D>();
			points.Add(new Vector2D(w - R, 0));
			points.Add(new Vector2D(R, 0));
			points.Add(new Vector2D(0, R));
			points.Add(new Vector2D(0, h - R));
			points.Add(new Vector2D(R, h));
			points.Add(new Vector2D(w - R, h));
			points.Add(new Vector2D(w, h - R));
			points.Add(new Vector2D(w, h - ActualLeftIndent * h));
			points.Add(new Vector2D(x, y));
			points.Add(new Vector2D(w, ActualRightIndent * h));
			points.Add(new Vector2D(w, R));

			return points;
		}

		/// <summary>
		/// Pointer on the y=h edge; the straight sides start with the x=w edge.
		/// </summary>
		private List<Vector2D> GetDownPoints()
		{
			double w, h, x, y, R;
			w = Size.X;
			h = Size.Y;
			x = ActualControlPoint.X;
			y = ActualControlPoint.Y;
			R = AbsoluteRoundRadius;

			var points = new List<Vector2D>();
			points.Add(new Vector2D(w, h - R));
			points.Add(new Vector2D(w, R));
			points.Add(new Vector2D(w - R, 0));
			points.Add(new Vector2D(R, 0));
			points.Add(new Vector2D(0, R));
			points.Add(new Vector2D(0, h - R));
			points.Add(new Vector2D(R, h));
			points.Add(new Vector2D(ActualLeftIndent * w, h));
			points.Add(new Vector2D(x, y));
			points.Add(new Vector2D(w - ActualRightIndent * w, h));
			points.Add(new Vector2D(w - R, h));

			return points;
		}

		/// <summary>
		/// Side numbers 0 to 2 pick the y=0, x=w and y=h edges; 3 and any other value fall back to
		/// the x=0 edge.
		/// </summary>
		private List<Vector2D> GetPoints()
		{
			int sN = GetSideNumber();
			switch (sN)
			{
				case 0:
					return GetUpPoints();
				case 1:
					return GetRightPoints();
				case 2:
					return GetDownPoints();
				case 3:
				default:
					return GetLeftPoints();
			}
		}




		protected override void DrawContent(IDrawingContext context)
		{
			var points = GetPoints();
			var arcC = new Vector2D(AbsoluteRoundRadius, AbsoluteRoundRadius);
			var geom = new DrawingPathGeometry(points[0]);
			geom.AddLine(points[1]);
			// Each arc rounds one corner with both radii equal to AbsoluteRoundRadius; point pairs
			// 1-2, 3-4, 5-6 and 10-0 are the corners, so the point methods must keep these roles.
			geom.AddArc(arcC, 90, false, DrawingSweepDirection.Counterclockwise, points[2]);
			geom.AddLine(points[3]);
			geom.AddArc(arcC, 90, false, DrawingSweepDirection.Counterclockwise, points[4]);
			geom.AddLine(points[5]);
			geom.AddArc(arcC, 90, false, DrawingSweepDirection.Counterclockwise, points[6]);
			// Points 7 to 10 are the pointer base start, the tip, the base end and the run to the
			// last corner.
			geom.AddPolyLine(points[7], points[8], points[9], points[10]);
			geom.AddArc(arcC, 90, false, DrawingSweepDirection.Counterclockwise, points[0]);

			this.DrawGeometry(context, geom);


		}
	}

}
