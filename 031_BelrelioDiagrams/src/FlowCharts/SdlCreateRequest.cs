/*
 * Draws a rectangle with two horizontal lines at one quarter and three quarters of its height,
 * which splits it into three bands.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.CreateRequest")]
    public class SdlCreateRequest:TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            this.DrawLine(context, Size.MultiplyComponents(0, 0.25), Size.MultiplyComponents(1, 0.25));
            this.DrawLine(context, Size.MultiplyComponents(0, 0.75), Size.MultiplyComponents(1, 0.75));
        }
    }
}
