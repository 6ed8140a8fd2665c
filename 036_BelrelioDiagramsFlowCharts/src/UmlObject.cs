using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Object")]
    public class UmlObject : TextBlockBase
    {
        public static readonly AutomatedPropertyKey IsMultiObjectPropertyKey = new AutomatedPropertyKey(false);

        [AutomatedProperty(IsNotNull = false), UpdatesLayout, UpdatesVisuals, UpdateConnections]
        public bool IsMultiObject
        {
            get { return (bool)GetValue(IsMultiObjectPropertyKey); }
            set { SetValue(IsMultiObjectPropertyKey, value); }
        }

        protected Vector2D BackDisplacement
        {
            // Offset is a tenth of the shorter side, clamped to 4–20, and goes up-right because Y
            // is negated. For example, size 300×100 gives (10, -10).
            get { double displacement = MathUtilities.Clamp(System.Math.Min(Size.X, Size.Y) / 10, 4, 20); return new Vector2D(displacement, - displacement); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The back copy is drawn first so the front rectangle covers it.
            if (IsMultiObject)
                this.DrawRectangle(context, BackDisplacement, Size);
            this.DrawRectangle(context, Vector2D.Empty, Size);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // When IsMultiObject is set, the right and top ports move with the back copy onto its
            // outline, which is why the property also updates connections.
            RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 0.5)) + (IsMultiObject ? BackDisplacement : Vector2D.Empty));
            RegisterPort("top", () => Size.MultiplyComponents(new Vector2D(0.5, 0)) + (IsMultiObject ? BackDisplacement : Vector2D.Empty), 270);
        }
    }
}
