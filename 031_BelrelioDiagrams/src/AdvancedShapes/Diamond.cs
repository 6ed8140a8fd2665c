using System.ComponentModel.DataAnnotations;
using System.Windows;


namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Diamond block type.
	/// </summary>
	[Belrelio.Serialization.StoredClass("Diagrams.Diamond")]
	public class Diamond : TextBlockBase
	{
		/// <summary>
		/// Draws the shape content.
		/// </summary>
		/// <param name="context">Drawing context.</param>
		protected override void DrawContent(Drawing.IDrawingContext context)
		{
			// Corners are the midpoints of the bounding box edges, so the diamond always fills the
			// box.
			var points = new[]
			{
				new Vector2D(0, Size.Y / 2),
				new Vector2D(Size.X / 2, Size.Y),
				new Vector2D(Size.X, Size.Y / 2),
				new Vector2D(Size.X / 2, 0)
			};

			this.DrawPolygon(context, points);
		}
	}
}
