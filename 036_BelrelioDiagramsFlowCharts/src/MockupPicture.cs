/*
 * Picture mockup that draws its image through the base. When ImageStream is null it also draws a
 * placeholder box crossed by both diagonals.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.Picture")]
	public class MockupPicture : PictureBlock
	{
		public MockupPicture()
		{ }

		protected override void DrawContent(IDrawingContext context)
		{
			base.DrawContent (context);

			if (this.ImageStream == null)
			{
				this.DrawRectangle(context, Vector2D.Empty, Size, 0);
				this.DrawLine(context, Vector2D.Empty, Size);
				// The second diagonal runs from the bottom-left corner (0, Y) to the top-right
				// corner (X, 0).
				this.DrawLine(context, Size.MultiplyComponents(0, 1), Size.MultiplyComponents(1, 0));
			}
		}
	}
}
