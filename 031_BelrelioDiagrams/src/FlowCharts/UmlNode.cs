/*
 * Draws a UML node as a box with depth: a front rectangle plus top and right faces shifted by a
 * control point. The bounding box and the right and top ports follow that shift.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Node")]
    public class UmlNode : TextBlockBase
    {
        /// <summary>
        /// The default control point (30, -30) gives a face offset of 30 to the right and 30 up.
        /// </summary>
        public static readonly AutomatedPropertyKey ControlPointPropertyKey = new AutomatedPropertyKey(new Vector2D(30d, -30d));

        [AutomatedProperty(IsNotNull = false), UpdatesVisuals, UpdateConnections, UpdatesLayout]
        public Vector2D ControlPoint
        {
            get { return (Vector2D)GetValue(ControlPointPropertyKey); }
            set { SetValue(ControlPointPropertyKey, value); }
        }

        /// <summary>
        /// Clamps X to at least 0 and Y to at most 0, so the faces can only extend right and up.
        /// For example, ControlPoint (-5, 12) reads as (0, 0). The setter clamps the value before
        /// storing it.
        /// </summary>
        public Vector2D AbsoluteControlPoint
        {
            get { return new Vector2D(System.Math.Max(0, ControlPoint.X), System.Math.Min(0, ControlPoint.Y)); }
            set { ControlPoint = new Vector2D(System.Math.Max(0, value.X), System.Math.Min(0, value.Y)); }
        }

        public override Rectangle2D GetBoundingBox()
        {
            // Moves the top edge up by the offset's Y, rotated with the element, and grows the
            // size by the offset's absolute value. With the default, the box grows by 30 each way
            // and its origin shifts 30 up.
            return new LogicalBounds(Location + new Vector2D(0d, AbsoluteControlPoint.Y).Rotate(GeometryUtilities.ConvertToRadians(Rotation)), Size + AbsoluteControlPoint.Abs(), Rotation).GetBoundingBox();
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawRectangle(this, context, Vector2D.Empty, Size);
            // The top face is a parallelogram joining the front top edge to the same edge moved by
            // the offset. The next polygon does the same for the right face.
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[]
            {
                Vector2D.Empty,
                AbsoluteControlPoint,
                AbsoluteControlPoint + new Vector2D(Size.X, 0d),
                new Vector2D(Size.X, 0d)
            });
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[]
            {
                new Vector2D(Size.X, 0d),
                new Vector2D(Size.X, 0d) + AbsoluteControlPoint,
                Size + AbsoluteControlPoint,
                Size
            });
        }
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Both ports are shifted by the offset, so they land on the middle of the back edges
            // of the right and top faces instead of on the front rectangle.
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1d, 0.5d)) + AbsoluteControlPoint, 0);
            RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(0.5d, 0)) + AbsoluteControlPoint, 270);
        }
    }
}
