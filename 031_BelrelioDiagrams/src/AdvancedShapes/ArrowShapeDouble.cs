/*
 * Draws a right-pointing arrow with a notched tail as one polygon scaled to the shape's Size, and
 * adjusts its connection ports to match. DrawContent takes its eight corners as fractions of Size
 * from the three fixed relative properties. RegisterPorts starts from the base ports, drops the
 * top and bottom ones, and registers the left port at the tail notch.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.ArrowShapeDouble")]
    public class ArrowShapeDouble : TextBlockBase
    {
        protected double RelativeArrowWidth
        {
            get { return 0.4; }
        }

        protected Vector2D RelativeCapDisplacemnt
        {
            get { return new Vector2D(-0.1, -0.3); }
        }

        protected double RelativeLeftDisplacemnt
        {
            get { return 0.2; }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // With the fixed values the relative corners after the first are (0.5,0.4), (0.4,0.1),
            // tip (1,0.5), (0.4,0.9), (0.5,0.6), (0,1) and notch (0.2,0.5), so the shaft spans y
            // 0.4 to 0.6.
            this.DrawPolygon(
                context,
                Vector2D.Empty,
                Size.MultiplyComponents(0.5, RelativeArrowWidth),
                Size.MultiplyComponents(0.5 + RelativeCapDisplacemnt.X, RelativeArrowWidth + RelativeCapDisplacemnt.Y),
                Size.MultiplyComponents(1, 0.5),
                Size.MultiplyComponents(0.5 + RelativeCapDisplacemnt.X, 1 - RelativeArrowWidth - RelativeCapDisplacemnt.Y),
                Size.MultiplyComponents(0.5, 1 - RelativeArrowWidth),
                Size.MultiplyComponents(0, 1),
                Size.MultiplyComponents(RelativeLeftDisplacemnt, 0.5));
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            Ports.Remove(topPortName);
            Ports.Remove(bottomPortName);

            // The position is a lambda, so the port follows the notch whenever Size changes.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(RelativeLeftDisplacemnt, 0.5)), 180);
        }
    }
}
