/*
 * Draws a UML Petri bar as a solid black rectangle with five ports along each long side. When the
 * bar is horizontal the ports go on the top and bottom edges; when vertical they go on the left
 * and right edges.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.PetriBar")]
    public class UmlPetriBar : TextBlockBase
    {
        public static readonly AutomatedPropertyKey DirectionPropertyKey = new AutomatedPropertyKey(Direction.Horizontal);

        protected int SidePortCount => 5;
        [AutomatedProperty(IsNotNull = true), UpdatesVisuals, UpdatesLayout]
        public Direction Direction
        {
            get { return (Direction)GetValue(DirectionPropertyKey); }
            set { SetValue(DirectionPropertyKey, value); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size, FillPattern.Black);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Clears the ports the base registered, so only the figure port and the ten side ports
            // remain.
            Ports.Clear();
            RegisterPort(new RectangleFigurePort(this, figurePortName, () => new LogicalBounds(Location, Size, Rotation), null));
            for(int i = 1; i <= SidePortCount; i++)
            {
                // Copies the loop variable. A C# for loop shares i across iterations, so lambdas
                // that captured i would all see its final value, 6.
                int index = i;
                // Ports sit at index/6 along the side. Horizontal index 1 is at (W/6, 0), facing
                // 270. When vertical, top ports go on the left edge at (0, H/6), facing 180, and
                // bottom ports go on the right edge, facing 0. Direction is read when the lambda
                // runs, and the point is transformed here with Rotation added to the angle.
                RegisterPort(topPortName + index, () => GetTransform().Apply(Direction == Direction.Horizontal ?
                Size.MultiplyComponents(new Vector2D(1d * index / (SidePortCount + 1), 0d)) :
                Size.MultiplyComponents(new Vector2D(0d, 1d * index / (SidePortCount + 1)))),
                () => Rotation + (Direction == Direction.Horizontal ? 270 : 180));
                RegisterPort(bottomPortName + index, () => GetTransform().Apply(Direction == Direction.Horizontal ?
                Size.MultiplyComponents(new Vector2D(1d * index / (SidePortCount + 1), 1d)) :
                Size.MultiplyComponents(new Vector2D(1d, 1d * index / (SidePortCount + 1)))),
                () => Rotation + (Direction == Direction.Horizontal ? 90 : 0));
            }
        }
    }
}
