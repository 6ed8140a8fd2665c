/*
 * Draws a cone text block with its apex at the top centre and an elliptical foot of vertical
 * radius RadiusY, the sides running tangent to that ellipse. The left and right ports sit at the
 * level of the foot's vertical centre.
 */
using System;

using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Cone block type.
	/// </summary>
	[StoredClass("Diagrams.Cone")]
	public class Cone : TextBlockBase
	{
		/// <summary>
		/// The vertical radius of foot.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true, DefaultValue = 5.0)]
		[UpdateConnections]
		public double RadiusY
		{
			get { return (double)GetValue(RadiusYPropertyKey); }
			set { SetValue(RadiusYPropertyKey, value); }
		}

		/// <summary>
		/// The vertical radius of foot (absolute value).
		/// </summary>
		public double AbsoluteRadiusY
		{
			// The getter keeps the radius at most half the height minus one, and never negative;
			// the setter allows up to half the height.
			get { return RadiusY.Clamp(0, Math.Max(0, Size.Y / 2 - 1)); }
			set { RadiusY = value.Clamp(0, Size.Y / 2); }
		}


		/// <summary>
		/// Draws the content of the shape.
		/// </summary>
		protected override void DrawContent(IDrawingContext context)
		{
			var ry = AbsoluteRadiusY;

			var width = Size.X;
			var height = Size.Y;

			var rx = width / 2;
			var center = new Vector2D(rx, ry);
			var offset = height - ry;

			double left;
			double bottom;

			if (ry > 0)
			{
				// This is the y of the tangent point from the apex to an ellipse centred at
				// (width/2, offset), which is offset - ry²/offset; left is the ellipse's x at that
				// height. With width 100, height 60 and ry 5: bottom ≈ 54.55 and left ≈ 0.21.
				bottom = ry * ry / -(offset) + offset;
				left = width / 2 - Math.Sqrt((1 - (bottom - offset) * (bottom - offset) / ry / ry) * rx * rx);
			}
			else
			{
				// With a flat foot the sides end at the bottom corners, and no division by ry
				// happens.
				left = 0;
				bottom = height - ry;
			}

			var points = new[]
			{
				new Vector2D(left, bottom),
				new Vector2D(width / 2, 0),
				new Vector2D(width - left, bottom)
			};

			var geom = new DrawingPathGeometry {StartPoint = points[0]};
			geom.AddLine(points[1]);
			geom.AddLine(points[2]);
			geom.AddArc(center, 180, 1, 1, points[0]);
			geom.AddArc(center, 180, 0, 1, points[2]);
			geom.AddArc(center, 180, 0, 0, points[0]);

			this.DrawGeometry(context, geom);
		}

        /// <summary>
        /// Registers the ports.
        /// </summary>
        protected override void RegisterPorts()
        {
			base.RegisterPorts();
            RegisterPort(leftPortName, () => new Vector2D(0, Size.Y - AbsoluteRadiusY), 180);
            RegisterPort(rightPortName, () => new Vector2D(Size.X, Size.Y - AbsoluteRadiusY), 0);
        }

		public static readonly AutomatedPropertyKey RadiusYPropertyKey = new AutomatedPropertyKey();
    }
}
