/*
 * Draws a stick figure sized to the element: a head circle at the top, a body line down to two
 * thirds of the height, arms across the middle and two legs to the bottom corners. Every level is
 * derived from Size by the helper properties, and the bottom connection port is removed after the
 * base ports are registered.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Represents geometric shape Man.
	/// </summary>
	[StoredClass("Diagrams.Man")]
	public class Man : TextBlockBase
	{
		/// <summary>
		/// Gets a value which represents the radius of head.
		/// </summary>
		protected double HeadRadius
		{
			get
			{
				Vector2D size = Size;
				// The head diameter is half the smaller of half the width and a third of the
				// height; for Size (40, 90) the radius is min(20, 30) / 2 = 10.
				return Math.Min(size.X / 2, Size.Y / 3) / 2;
			}
		}

		protected double Middle
		{
			get
			{
				return Size.X / 2;
			}
		}

		private double HeadLevel
		{
			get
			{
				// This is the bottom of the head, so the body line starts where the circle ends.
				return 2 * HeadRadius;
			}
		}

		protected double HandLevel
		{
			get
			{
				return Size.Y / 2;
			}
		}

		protected double FootLevel
		{
			get
			{
				return Size.Y * 2 / 3;
			}
		}

		protected void DrawHead(IDrawingContext context)
		{
			this.DrawEllipseByCenter(context, new Vector2D(Middle, HeadRadius), new Vector2D(HeadRadius, HeadRadius));
		}

		protected void DrawBody(IDrawingContext context)
		{
			this.DrawLine(context, new Vector2D(Middle, HeadLevel), new Vector2D(Middle, FootLevel));
		}

		protected void DrawHands(IDrawingContext context, double width)
		{
			this.DrawLine(context, new Vector2D(Middle - width / 2, HandLevel), new Vector2D(Middle + width / 2, HandLevel));
		}

		protected void DrawFoots(IDrawingContext context, double width)
		{
			this.DrawLine(context, new Vector2D(Middle, FootLevel), new Vector2D(Middle + width / 2, Size.Y));
			this.DrawLine(context, new Vector2D(Middle, FootLevel), new Vector2D(Middle - width / 2, Size.Y));
		}

		protected override void DrawContent(IDrawingContext context)
		{
			DrawHead(context);
			DrawBody(context);
			// Passing the full width makes the arms span the element and the legs reach both
			// bottom corners, Middle ± Size.X / 2.
			DrawHands(context, Size.X);
			DrawFoots(context, Size.X);
			this.DrawText(context);
		}

		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			Ports.Remove(bottomPortName);
		}
	}
}
