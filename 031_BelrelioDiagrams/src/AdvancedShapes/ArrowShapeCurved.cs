/*
 * Draws a curved arrow whose outline is defined once in a unit square, with its tip at unit (1,
 * 0.75). GetPoint maps each unit point into the shape's box for the current CurvedKind by swapping
 * and mirroring the axes, then scales by Size, so one outline serves all eight orientations. Arrow
 * width and cap height are stored as fractions of the box and clamped on read. ActualControlPoint
 * converts between those two fractions and a single draggable point. The shape ends up with no
 * ports.
 */
using System;
using System.Collections.Generic;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.ArrowShapeCurved")]
	public class ArrowShapeCurved : TextBlockBase
	{
#region Properties

		/// <summary>
		/// A key identifying the property.
		/// </summary>
		public static readonly AutomatedPropertyKey CurvedKindPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Gets or sets the kind.
		/// </summary>
		/// <value>The kind.</value>
		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = ArrowShapeCurvedKind.TopLeft, IsNotNull = true)]
		public ArrowShapeCurvedKind CurvedKind
		{
			get
			{
				return (ArrowShapeCurvedKind)(GetValue(CurvedKindPropertyKey));
			}
			set
			{
				SetValue(CurvedKindPropertyKey, value);
			}
		}

		/// <summary>
		/// A key identifying the arrow width property.
		/// </summary>
		public static readonly AutomatedPropertyKey ArrowWidthPropertyKey = new AutomatedPropertyKey(0.25);

		/// <summary>
		/// Gets or sets the width of the arrow.
		/// </summary>
		/// <value>The width of the arrow.</value>
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		public double ArrowWidth
		{
			get
			{
				return (double)(GetValue(ArrowWidthPropertyKey));
			}
			set
			{
				SetValue(ArrowWidthPropertyKey, value);
			}
		}

		/// <summary>
		/// Clamped to [0, 0.5] so the shaft, which spans 0.75 ± width/2 in unit y, stays within the
		/// head's base from 0.5 to 1. ArrowWidth itself can still hold any value.
		/// </summary>
		public double RelativeArrowWidth
		{
			get
			{
				return ArrowWidth.Clamp(0, 0.5);
			}
			set
			{
				ArrowWidth = value.Clamp(0, 0.5);
			}
		}

		/// <summary>
		/// A key identifying the arrow cap height.
		/// </summary>
		public static readonly AutomatedPropertyKey ArrowCapHeightPropertyKey = new AutomatedPropertyKey(0.375);

		/// <summary>
		/// Gets or sets the height of the arrow cap.
		/// </summary>
		/// <value>The height of the arrow cap.</value>
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		public double ArrowCapHeight
		{
			get
			{
				return (double)(GetValue(ArrowCapHeightPropertyKey));
			}
			set
			{
				SetValue(ArrowCapHeightPropertyKey, value);
			}
		}

		/// <summary>
		/// Clamped to [0, 0.625], which keeps the head's base, at unit x = 1 - height, at or to the
		/// right of 0.375.
		/// </summary>
		public double RelativeArrowCapHeight
		{
			get
			{
				return ArrowCapHeight.Clamp(0, 0.625);
			}
			set
			{
				ArrowCapHeight = value.Clamp(0, 0.625);
			}
		}

		/// <summary>
		/// Gets or sets the actual control point.
		/// </summary>
		/// <value>The actual control point.</value>
		public Vector2D ActualControlPoint
		{
			// The handle sits at the head's base on the shaft's upper-y edge. With the defaults
			// 0.25 and 0.375 it is unit point (0.625, 0.875), mapped through GetPoint.
			get
			{
				return GetPoint(1 - RelativeArrowCapHeight, 0.75 + RelativeArrowWidth / 2);
			}
			set
			{
				// A zero-area box would make the point mapping impossible to invert, so the drag
				// is ignored.
				if (Math.Abs(Size.X * Size.Y) < 1e-9)
					return;

				// calculate the relative position
				Vector2D p1 = new Vector2D(0, 0);
				Vector2D p2 = new Vector2D(0, 1);
				Vector2D p3 = new Vector2D(1, 1);

				AffineTransform tf = AffineTransform.CreateByPoints(p1, p2, p3, GetPoint(p1), GetPoint(p2), GetPoint(p3));
				tf = tf.Inverse();

				Vector2D relative = tf.Apply(value);

				// These lines invert the getter's formula, and the Relative setters clamp the
				// results. For example, dragging to unit y = 1.1 gives a width of (1.1 - 0.75) * 2
				// = 0.7, which is stored as 0.5.
				RelativeArrowCapHeight = 1 - relative.X;
				RelativeArrowWidth = (relative.Y - 0.75) * 2;
			}
		}

#endregion
#region Methods

		/// <summary>
		/// Builds the list of possible kinds.
		/// </summary>
		/// <returns></returns>
		public static List<ArrowShapeCurvedKind> BuildKindList()
		{
			// Returns a new list of all eight kinds on every call, in this fixed order.
			List<ArrowShapeCurvedKind> kinds = new List<ArrowShapeCurvedKind>();
			kinds.Add(ArrowShapeCurvedKind.RightBottom);
			kinds.Add(ArrowShapeCurvedKind.LeftBottom);
			kinds.Add(ArrowShapeCurvedKind.RightTop);
			kinds.Add(ArrowShapeCurvedKind.LeftTop);
			kinds.Add(ArrowShapeCurvedKind.TopRight);
			kinds.Add(ArrowShapeCurvedKind.BottomRight);
			kinds.Add(ArrowShapeCurvedKind.TopLeft);
			kinds.Add(ArrowShapeCurvedKind.BottomLeft);

			return kinds;
		}

		public Vector2D GetPoint(double x, double y)
		{
			// Each case mirrors a coordinate (1 - value), swaps the axes, or both. For TopLeft,
			// unit (1, 0) swaps to (0, 1) and then mirrors to (1, 0), so it lands at (Size.X, 0).
			switch (CurvedKind)
			{
				case ArrowShapeCurvedKind.RightBottom:
					break;
				case ArrowShapeCurvedKind.LeftBottom:
					x = 1 - x;
					break;
				case ArrowShapeCurvedKind.RightTop:
					y = 1 - y;
					break;
				case ArrowShapeCurvedKind.LeftTop:
					x = 1 - x;
					y = 1 - y;
					break;
				case ArrowShapeCurvedKind.BottomRight:
					{
						double t = x;
						x = y;
						y = t;
					}
					break;
				case ArrowShapeCurvedKind.BottomLeft:
					{
						double t = x;
						x = y;
						y = t;
						x = 1 - x;
					}
					break;
				case ArrowShapeCurvedKind.TopRight:
					{
						double t = x;
						x = y;
						y = t;
						y = 1 - y;
					}
					break;
				case ArrowShapeCurvedKind.TopLeft:
					{
						double t = x;
						x = y;
						y = t;
						x = 1 - x;
						y = 1 - y;
					}
					break;
			}

			return Size.MultiplyComponents(x, y);
		}

		public Vector2D GetPoint(Vector2D p)
		{
			return GetPoint(p.X, p.Y);
		}
#endregion
#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			double m = RelativeArrowWidth;
			double d = RelativeArrowCapHeight;

			// The first path is the back band. It runs from the far end at unit (1, 0), curves to
			// the left edge, and returns along a parallel curve offset by m in y.
			DrawingPathGeometry geometry1 = new DrawingPathGeometry(GetPoint(1, 0), true, true);
			geometry1.AddQuadraticBezier(GetPoint(0, 0), GetPoint(0, 0.375));
			geometry1.AddLine(GetPoint(0, 0.375 + m));
			geometry1.AddQuadraticBezier(GetPoint(0, m), GetPoint(1, m));

			// The second path is the front band. It leaves the left edge between 0.375 and 0.375 +
			// m, curves into the shaft centred on unit y 0.75, traces the head with its tip at (1,
			// 0.75), and then curves back.
			DrawingPathGeometry geometry2 = new DrawingPathGeometry(GetPoint(0, 0.375), true, true);
			geometry2.AddLine(GetPoint(0, 0.375 + m));
			geometry2.AddQuadraticBezier(GetPoint(0, 0.75 + m / 2), GetPoint(1 - d, 0.75 + m / 2));
			geometry2.AddPolyLine(new Vector2D[] {
									GetPoint(1 - d, 1),
									GetPoint(1, 0.75),
									GetPoint(1 - d, 0.5),
									GetPoint(1 - d, 0.75 - (m / 2))
									});
			geometry2.AddQuadraticBezier(GetPoint(0, 0.75 - m / 2), GetPoint(0, 0.375));

			this.DrawGeometry(context, geometry1);
			this.DrawGeometry(context, geometry2);
		}

#endregion
#region Ports

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// The base registrations are removed after they are made, so the arrow has no
			// connection ports. Clearing before the base call would not remove them.
			Ports.Clear();
		}

#endregion
	}
}
