/*
 * Draws an upright cylinder: two side lines joined by half-ellipse bows at the bottom and top. A
 * second pair of bows over the top closes the lid into a full ellipse, and the text is pushed
 * below that lid.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.VerticalDataBase")]
	public class FlowChartDataBase : TextBlockBase
	{
		/// <summary>
		/// The lid's half-height is one ninth of the block height; a 90-high block gives 10.
		/// </summary>
		protected double Displacement => Size.Y / 9;

		protected override void DrawContent(IDrawingContext context)
		{
			var d = Displacement;
			double w = Size.X, h = Size.Y;
			var p1 = new Vector2D(0, d);
			var p2 = new Vector2D(0, h - d);
			var p3 = new Vector2D(w, h - d);
			var p4 = new Vector2D(w, d);

			var dp = new Vector2D(Size.X / 2, Displacement);


			var geo = new DrawingPathGeometry {StartPoint = p1};
			geo.AddLine(p2);
			geo.AddArc(dp, 180, GeometrySegmentType.Bow, ArcOrientation.Down, p3);
			geo.AddLine(p4);
			geo.AddArc(dp, 180, GeometrySegmentType.Bow, ArcOrientation.Up, p1);

			// These arcs run back over the top edge from p1 to p4 and back to p1, so the lid shows
			// both its halves.
			geo.AddArc(dp, 180, GeometrySegmentType.Bow, ArcOrientation.Down, p4);
			geo.AddArc(dp, 180, GeometrySegmentType.Bow, ArcOrientation.Up, p1);

			context.DrawGeometry(this, geo);
		}

		/// <summary>
		/// The top margin adds Displacement so the text starts under the lid rather than inside it.
		/// </summary>
		public override Margins TextMargins => new Margins(4, 4, Displacement + 4, 4);
	}
}
