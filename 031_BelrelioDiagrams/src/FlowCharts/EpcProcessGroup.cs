/*
 * Draws a hexagon that is notched on the left at a sixth of the width and pointed at the right
 * edge, with text margins and a left port matched to that outline.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.ProcessGroup")]
    public class EpcProcessGroup : TextBlockBase
    {
        /// <summary>
        /// The X/6 + 4 insets keep text off the notch and the point, which gives 24 at 120 wide.
        /// </summary>
        public override Margins DefaultTextMargins => new Margins(Size.X / 6 + 4, Size.X / 6 + 4, 4, 4);
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context,
                Size.MultiplyComponents(1.0 / 6, 1.0 / 2),
                Size.MultiplyComponents(0, 0),
                Size.MultiplyComponents(5.0 / 6, 0),
                Size.MultiplyComponents(1, 1.0 / 2),
                Size.MultiplyComponents(5.0 / 6, 1),
                Size.MultiplyComponents(0, 1));
        }
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The left port sits at the notch's inner vertex (X/6, Y/2), not on the bounds' left
            // edge; 180 is passed as the third argument.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(1 / 6.0, 1 / 2.0)), 180);
        }
    }
}
