/*
 * Draws the picture through the base class and, when there is no image stream, a placeholder
 * instead: the outlined bounds crossed by both diagonals.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    /// <summary>
    /// В отличие от <see cref="Picture"/> он похож на макет.
    /// </summary>
    [StoredClass("Mockup.Picture")]
    public class MockupPicture : PictureBlock {
        protected override void DrawContent(Drawing.IDrawingContext context) {
            base.DrawContent(context);
            if (ImageStream == null) {
                this.DrawRectangle(context, Vector2D.Empty, Size, 0);
                this.DrawLine(context, Vector2D.Empty, Size);
                this.DrawLine(context, Size.MultiplyComponents(0, 1), Size.MultiplyComponents(1, 0));
            }
        }
    }
}
