/*
 * Defines two arrow shapes that are drawn as polygons scaled to the shape's Size, and whose
 * connection ports are placed at points of those outlines. The chevron stores its point depth as a
 * fraction of the width in ChevronSize. RelativeChevronSize and AbsoluteChevronSize read and write
 * that same stored value.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.ArrowShapeChevron")]
    public class ArrowShapeChevron : TextBlockBase
    {
        public static readonly AutomatedPropertyKey ChevronSizePropertyKey = new AutomatedPropertyKey(0.5);

        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public double ChevronSize
        {
            get { return (double)GetValue(ChevronSizePropertyKey); }
            set { SetValue(ChevronSizePropertyKey, value); }
        }
        public double RelativeChevronSize
        {
            // Clamping keeps the fraction in 0..1, while DrawContent and the ports use the raw
            // ChevronSize. For example, a width of 200 and a ChevronSize of 0.5 give an
            // AbsoluteChevronSize of 100.
            get { return MathUtilities.Clamp(ChevronSize, 0, 1); }
            set { ChevronSize = MathUtilities.Clamp(value, 0, 1); }
        }
        public double AbsoluteChevronSize
        {
            get { return RelativeChevronSize * Size.X; }
            set
            {
                // A near-zero width would make the division meaningless, so the set is ignored.
                if (Size.X < 1e-9)
                    return;

                // For example, setting 300 on a width of 200 gives 1.5, which is stored as 1.
                RelativeChevronSize = value / Size.X;
            }
        }
        protected override void DrawContent(IDrawingContext context)
        {
            var arg = ChevronSize;
            // The outline is a hexagon: the point is at the middle of the right edge, and the
            // notch is at (1 - ChevronSize) of the width, halfway down.
            this.DrawPolygon(context, new Vector2D[] {
                    Vector2D.Empty,
                    Size.MultiplyComponents(arg, 0),
                    Size.MultiplyComponents(1,0.5),
                    Size.MultiplyComponents(arg, 1),
                    Size.MultiplyComponents(0, 1),
                    Size.MultiplyComponents(1 - arg, 0.5)
            });
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // This port sits on the notch vertex of the outline.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(1.0 - ChevronSize, 0.5)), 180);
            RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(ChevronSize / 2, 0)), 270);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(ChevronSize / 2, 1)), 90);
        }
    }

    [StoredClass("Diagrams.ArrowShapeTriangle")]
    public class ArrowShapeTriangle : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            // The triangle's base is the left edge and its tip is the middle of the right edge.
            this.DrawPolygon(context, new Vector2D[] {
                    Vector2D.Empty,
                    Size.MultiplyComponents(1, 0.5),
                    Size.MultiplyComponents(0, 1)
            });
        }
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The top and bottom ports are the two corners of the base.
            RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(0, 0)), 270);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(0, 1)), 90);
        }
    }
}
