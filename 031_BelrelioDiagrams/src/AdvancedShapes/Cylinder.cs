/*
 * Draws a cylinder as two vertical sides capped by elliptical arcs whose vertical radius comes
 * from RadiusY, clamped to the element height. The clamped radius is used by both the outline and
 * the text margins, so text starts below the top cap.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Linq;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Represents geometric shape Cylinder.
	/// </summary>
	[StoredClass("Diagrams.Cylinder")]
	public class Cylinder : TextBlockBase
	{
		public override Belrelio.Drawing.Margins TextMargins
		{
			get
			{
				// The top margin clears the full top ellipse (two radii) plus the usual 4-unit
				// gap; with a radius of 5 it is 14.
				return new Margins(4, 4, 2 * AbsoluteRadiusY + 4, 4);
			}
		}

		public static readonly AutomatedPropertyKey RadiusYPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 5d, IsNotNull = true)]
		[UpdatesVisuals]
		[UpdateConnections]
		public double RadiusY
		{
			get { return (double)GetValue(RadiusYPropertyKey); }
			set { SetValue(RadiusYPropertyKey, value); }
		}

		/// <summary>
		/// Clamps value 0..SizeY/2.
		/// </summary>
		public double AbsoluteRadiusY
		{
			get
			{
				// Keeps the radius just under half the height so the sides never vanish: for
				// Size.Y 30 and RadiusY 20 it yields 14.9, and below a height of 0.2 it yields 0.
				return MathUtilities.Clamp(RadiusY, 0, Math.Max(0, Size.Y / 2 - 0.1));
			}
			set
			{
				RadiusY = MathUtilities.Clamp(value, 0, Size.Y / 2);
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			double radiusY = AbsoluteRadiusY;
			double sizeX = Size.X, sizeY = Size.Y;
			double radiusX = sizeX / 2;
			Vector2D extent = new Vector2D(radiusX, radiusY);
			Vector2D[] points = new Vector2D[]
			{
				new Vector2D(0, radiusY),
				new Vector2D(0, sizeY - radiusY),
				new Vector2D(sizeX, sizeY - radiusY),
				new Vector2D(sizeX, radiusY),
			};
			DrawingPathGeometry path = new DrawingPathGeometry()
			{
				StartPoint = points[0]
			};
			path.AddLine(points[1]);
			// The outline runs down the left side, over the bottom cap, up the right side and back
			// over the top; the last two arcs then trace the top rim again as a full ellipse.
			path.AddArc(extent, 180, 1, 0, points[2]);
			path.AddLine(points[3]);
			path.AddArc(extent, 180, 1, 0, points[0]);
			path.AddArc(extent, 180, 0, 0, points[3]);
			path.AddArc(extent, 180, 0, 1, points[0]);
			this.DrawGeometry(context, path);
		}
	}
}
