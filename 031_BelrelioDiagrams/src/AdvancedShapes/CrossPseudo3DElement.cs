/*
 * Draws a plus-shaped outline with a pseudo-3D extrusion. The front face fills Size minus
 * ActualDepthVector's X on the right and minus its negated Y on top. Arm thickness is RaysVector,
 * stored as fractions of Size and scaled to pixels by AbsoluteRaysVector. Each geometry method
 * recomputes the same rx, ry, dx, dy, cx and cy from it. The base DrawContent paints the extruded
 * sides first, then the rear depth lines, then the front outline over them.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Dual symetrical element by X-axis and Y-axis with pseudo-3d
	/// </summary>
	[StoredClass("Diagrams.CrossPseudo3DElement")]
	public class CrossPseudo3DElement : Pseudo3DElement
	{
		/// <summary>
		/// Gets or sets rays vector
		/// </summary>
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		public Vector2D RaysVector
		{
			get { return (Vector2D)GetValue(RaysVectorPropertyKey); }
			set { SetValue(RaysVectorPropertyKey, value); }
		}

		/// <summary>
		/// Default arms are 30% of the width and height.
		/// </summary>
		public static readonly AutomatedPropertyKey RaysVectorPropertyKey = new AutomatedPropertyKey(new Vector2D(0.3, 0.3));

		/// <summary>
		/// Gets or sets relative rays vector
		/// </summary>
		public Vector2D RelativeRaysVector
		{
			get { return RaysVector; }
			set
			{
				// Skipped when Square is below 1e-9, since the clamp divides by Size.
				if (Square < 1e-9) return;
				// Caps each fraction so that cx and cy stay non-negative: with Size (100, 80) and
				// depth (10, -10), X is held in 0..0.45 and Y in 0..0.4375.
				RaysVector = new Rectangle2D(Vector2D.Empty, new Vector2D((Size.X - ActualDepthVector.X) / 2 / Size.X, (Size.Y + ActualDepthVector.Y) / 2 / Size.Y)).Clamp(value);
			}
		}

		/// <summary>
		/// Gets or sets absolute rays vector
		/// </summary>
		public Vector2D AbsoluteRaysVector
		{
			get { return RaysVector.MultiplyComponents(Size); }
			set
			{
				if (Square < 1e-9) return;
				RelativeRaysVector = value.DivideComponents(Size);
			}
		}

		/// <inheritdoc/>
		public override IEnumerable<Vector2D> GetRearPoints()
		{
			double w = Size.X, h = Size.Y;
			double rx = AbsoluteRaysVector.X, ry = AbsoluteRaysVector.Y;
			double dx = ActualDepthVector.X, dy = -ActualDepthVector.Y;
			// Example: Size (100, 80), depth (10, -10) and rays (0.3, 0.3) give rx 30, ry 24, dx
			// 10, dy 10, cx 30 and cy 22.
			double cx = w - dx - 2 * rx, cy = h - dy - 2 * ry;
			// The base DrawRear draws depth lines only from the middle three of these five points.
			yield return new Vector2D(rx, dy);
			yield return new Vector2D(rx + cx, dy);
			yield return new Vector2D(rx + cx, dy + ry);
			yield return new Vector2D(2 * rx + cx, dy + ry);
			yield return new Vector2D(2 * rx + cx, dy + ry + cy);
		}

		private IList<Vector2D> GetPoints()
		{
			double w = Size.X, h = Size.Y;
			double rx = AbsoluteRaysVector.X, ry = AbsoluteRaysVector.Y;
			double dx = ActualDepthVector.X, dy = -ActualDepthVector.Y;
			double cx = w - dx - 2 * rx, cy = h - dy - 2 * ry;
			// Runs clockwise from the left arm's upper-left corner; 2*rx+cx equals w-dx, so the
			// face stops where the extrusion begins.
			var points = new List<Vector2D>();
			points.Add(new Vector2D(0, dy + ry));
			points.Add(new Vector2D(rx, dy + ry));
			points.Add(new Vector2D(rx, dy));
			points.Add(new Vector2D(rx + cx, dy));
			points.Add(new Vector2D(rx + cx, dy + ry));
			points.Add(new Vector2D(2 * rx + cx, dy + ry));
			points.Add(new Vector2D(2 * rx + cx, dy + ry + cy));
			points.Add(new Vector2D(rx + cx, dy + ry + cy));
			points.Add(new Vector2D(rx + cx, h));
			points.Add(new Vector2D(rx, h));
			points.Add(new Vector2D(rx, dy + ry + cy));
			points.Add(new Vector2D(0, dy + ry + cy));
			return points;
		}

		private IList<Vector2D> GetPointsSide1()
		{
			double rx = AbsoluteRaysVector.X, ry = AbsoluteRaysVector.Y;
			double dy = -ActualDepthVector.Y;
			var points = new List<Vector2D>();
			points.Add(new Vector2D(0, dy + ry));
			points.Add(new Vector2D(rx, dy + ry));
			// Extrudes the left arm's top edge along the depth vector.
			return ConstructDepthPolygonData(points);
		}

		private IList<Vector2D> GetPointsSide2()
		{
			double w = Size.X, h = Size.Y;
			double rx = AbsoluteRaysVector.X, ry = AbsoluteRaysVector.Y;
			double dx = ActualDepthVector.X, dy = -ActualDepthVector.Y;
			double cx = w - dx - 2 * rx, cy = h - dy - 2 * ry;
			var points = new List<Vector2D>();
			points.Add(new Vector2D(rx, dy));
			points.Add(new Vector2D(rx + cx, dy));
			points.Add(new Vector2D(rx + cx, dy + ry));
			points.Add(new Vector2D(2 * rx + cx, dy + ry));
			points.Add(new Vector2D(2 * rx + cx, dy + ry + cy));
			// Takes the top arm's top and right edges and the right arm's top and right edges, and
			// extrudes them as one polygon.
			return ConstructDepthPolygonData(points);
		}

		private IList<Vector2D> GetPointsSide3()
		{
			double w = Size.X, h = Size.Y;
			double rx = AbsoluteRaysVector.X, ry = AbsoluteRaysVector.Y;
			double dx = ActualDepthVector.X, dy = -ActualDepthVector.Y;
			double cx = w - dx - 2 * rx, cy = h - dy - 2 * ry;
			var points = new List<Vector2D>();
			points.Add(new Vector2D(rx + cx, dy + ry + cy));
			points.Add(new Vector2D(rx + cx, h));
			return ConstructDepthPolygonData(points);
		}

		/// <inheritdoc/>
		public override void DrawMainElement(IDrawingContext context)
		{
			// Clamping keeps vertices inside Size even when RaysVector was set directly, bypassing
			// RelativeRaysVector's limits.
			this.DrawPolygon(context, new Rectangle2D(Vector2D.Empty, Size).Clamp(GetPoints().ToList()));
		}

		/// <inheritdoc/>
		public override void DrawDepthElement(IDrawingContext context)
		{
			this.DrawPolygon(context, GetPointsSide1());
			this.DrawPolygon(context, GetPointsSide2());
			this.DrawPolygon(context, GetPointsSide3());
		}

		/// <inheritdoc/>
		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// This is the left arm's midpoint, since h - ry - cy/2 equals dy + ry + cy/2 (45 in
			// the example). The right port is dy higher (35), and the top port sits dx further
			// right (55) than the bottom one (45).
			RegisterPort(leftPortName, () => new Vector2D(0, Size.Y - RelativeRaysVector.Y * Size.Y - (Size.Y - (-ActualDepthVector.Y) - 2 * (RelativeRaysVector.Y * Size.Y)) / 2), 180);
			RegisterPort(rightPortName, () => new Vector2D(Size.X, Size.Y - RelativeRaysVector.Y * Size.Y - (Size.Y - (-ActualDepthVector.Y) - 2 * (RelativeRaysVector.Y * Size.Y)) / 2 - (-ActualDepthVector.Y)), 0);
			RegisterPort(topPortName, () => new Vector2D(RelativeRaysVector.X * Size.X + (Size.X - ActualDepthVector.X - 2 * (RelativeRaysVector.X * Size.X)) / 2 + ActualDepthVector.X, 0), 270);
			RegisterPort(bottomPortName, () => new Vector2D(RelativeRaysVector.X * Size.X + (Size.X - ActualDepthVector.X - 2 * (RelativeRaysVector.X * Size.X)) / 2, Size.Y), 90);
		}
	}
}
