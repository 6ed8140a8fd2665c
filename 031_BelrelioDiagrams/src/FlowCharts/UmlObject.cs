/*
 * Draws a UML object as a rectangle. When IsMultiObject is set, a second rectangle is drawn behind
 * it, offset up and to the right, and the right and top ports move by the same offset.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Object")]
    public class UmlObject : TextBlockBase
    {
        public static readonly AutomatedPropertyKey IsMultiObjectPropertyKey = new AutomatedPropertyKey(false);

        [AutomatedProperty(IsNotNull = false), UpdatesVisuals, UpdateConnections, UpdatesLayout]
        public bool IsMultiObject
        {
            get { return (bool)GetValue(IsMultiObjectPropertyKey); }
            set { SetValue(IsMultiObjectPropertyKey, value); }
        }

        protected Vector2D BackDisplacement
        {
            get
            {
                // One tenth of the smaller side, clamped to 4..20. Size (100, 60) gives 6, so the
                // offset is (6, -6). Size (300, 400) gives 30, which is clamped to 20.
                double displacement = MathUtilities.Clamp(System.Math.Min(Size.X, Size.Y) / 10d, 4d, 20d);
                return new Vector2D(displacement, -displacement);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The back rectangle is drawn first so the front one paints over it.
            if (IsMultiObject)
                DrawingExtensions.DrawRectangle(this, context, BackDisplacement, Size);
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The lambdas read IsMultiObject when they are evaluated, not when the port is
            // registered, so the port positions track the flag.
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1d, 0.5d)) + (IsMultiObject ? BackDisplacement : Vector2D.Empty), 0);
            RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(0.5d, 0)) + (IsMultiObject ? BackDisplacement : Vector2D.Empty), 270);
        }
    }
}
