using System;

using Belrelio.Drawing;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     Uml final node.
	/// </summary>
	[StoredClass("Uml.FinalNode")]
	public class UmlFinalNode: TextBlockBase
	{
		/// <summary>
		///     Gets the outer radius.
		/// </summary>
		protected double R { get { return Math.Min(Size.X, Size.Y) / 2.0; } }

		/// <summary>
		///     Gets the radius of the hole.
		/// </summary>
		protected double R1 { get { return R * 0.9; } }

		/// <summary>
		///     Gets the radius of the black core.
		/// </summary>
		protected double R2 { get { return R * 0.7; } }

		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawContent(IDrawingContext context)
		{
			// Under the even-odd rule the area between the radii R and R1 is filled and the inner
			// disc stays open, which gives the ring.
			var geometryGroup = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);

			// Both circles are centred in the shape; the radius comes from the shorter side, so a
			// wide shape still gets a round node.
			geometryGroup.Add(new DrawingEllipseGeometry(Size/2.0 - new Vector2D(R, R), new Vector2D(R, R)*2.0));
			geometryGroup.Add(new DrawingEllipseGeometry(Size/2.0 - new Vector2D(R1, R1), new Vector2D(R1, R1)*2.0));

			this.DrawGeometry(context, geometryGroup, FillPattern.Black);

			// The core of radius 0.7R is drawn separately, leaving a gap between 0.7R and 0.9R.
			this.DrawEllipseByCenter(context, Size/2.0, new Vector2D(R2, R2), FillPattern.Black);
		}
	}
}
