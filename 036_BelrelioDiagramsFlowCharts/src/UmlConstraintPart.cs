/*
 * Draws one part of a UML constraint block. When IsUp is true, it draws a filled note shape with a
 * folded top-right corner and a thick fill-coloured bottom line. Otherwise it draws a filled box
 * outlined on the left, bottom and right, with no top edge.
 */
using System;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.ConstraintPart")]
	public class UmlConstraintPart : ScalableCompositeBlockPart
	{
		protected double AbsoluteDisplacement
		{
			get
			{
				// The fold is 60% of the shorter side. For example, 50x30 bounds give 18.
				return Math.Min(Bounds.Width, Bounds.Height) * 0.6;
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			bool isUp = IsUp();

			if(isUp)
			{
				double displacement = AbsoluteDisplacement;

				// This covers the bottom edge in the fill colour, width 2; the outline below never
				// strokes it, because the polyline runs from bottom-left to bottom-right the long
				// way round.
				context.DrawLine(Bounds.BottomLeft,
					Bounds.BottomRight,
					new Pen(Fill, 2, LinePattern.Solid));

				context.DrawPolygon(
					new Vector2D[] { Bounds.BottomLeft,
						Bounds.TopLeft,
						Bounds.TopRight + new Vector2D(-displacement, 0),
						Bounds.TopRight + new Vector2D(-displacement, displacement),
						Bounds.TopRight + new Vector2D(0, displacement),
						Bounds.BottomRight },
					Fill,
					Pen.Transparent);

				this.DrawPolyLine(context, new Vector2D[] { Bounds.BottomLeft,
						Bounds.TopLeft,
						Bounds.TopRight + new Vector2D(-displacement, 0),
						Bounds.TopRight + new Vector2D(-displacement, displacement),
						Bounds.TopRight + new Vector2D(0, displacement),
						Bounds.BottomRight });

				// The fold triangle is drawn separately with the block's own fill and pen, on top
				// of the body.
				this.DrawPolygon(context, new Vector2D[] 
					{ Bounds.TopRight + new Vector2D(-displacement, 0),
					  Bounds.TopRight + new Vector2D(-displacement, displacement),
					  Bounds.TopRight + new Vector2D(0, displacement) });
			}
			else
			{
				// The polyline skips the top edge, so this part is open at the top.
				context.DrawPolygon(new Vector2D[] { Bounds.TopLeft, Bounds.BottomLeft, Bounds.BottomRight, Bounds.TopRight }, Fill, Pen.Transparent);
				this.DrawPolyLine(context, new Vector2D[] { Bounds.TopLeft, Bounds.BottomLeft, Bounds.BottomRight, Bounds.TopRight });
			}
		}
	}
}
