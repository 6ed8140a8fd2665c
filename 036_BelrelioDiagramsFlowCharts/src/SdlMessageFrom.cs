using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.MessageFrom")]
    public class SdlMessageFrom : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // Rectangle whose right edge is pushed in to a notch at 1 - 0.5/3 ≈ 0.833 of the
            // width, at mid-height.
            this.DrawPolygon(context, new Vector2D[]
                {
                    Vector2D.Empty,
                    Size.MultiplyComponents(1, 0),
                    Size.MultiplyComponents(1 - 0.5 / 3, 0.5),
                    Size,
                    Size.MultiplyComponents(0, 1),
                });
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Placed at the notch vertex so connectors meet the drawn outline rather than the
            // bounding box.
            RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1 - 0.5 / 3, 0.5)));
        }
    }
}
