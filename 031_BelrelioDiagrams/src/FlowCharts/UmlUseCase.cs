/*
 * Draws a UML use case as an ellipse filling its box, and replaces the base ports with two: an
 * ellipse port and a figure port.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.UseCase")]
    public class UmlUseCase : TextBlockBase
    {
        protected const string ellipsePortName = "ellipse";
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawEllipse(this, context, Vector2D.Empty, Size);
        }

        public EllipsePort EllipsePort
        {
            // The as cast yields null if the entry under this name is not an EllipsePort.
            get => Ports[ellipsePortName] as EllipsePort;
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            Ports.Clear();
            RegisterPort(new EllipsePort(this, ellipsePortName, () => ToExternalCoords(Size / 2), () => Size / 2, () => Rotation));
            // The margins are a quarter of the width for the first two values and a quarter of the
            // height for the last two. Size (80, 40) gives 20, 20, 10, 10.
            RegisterPort(new EllipseFigurePort(this, figurePortName, () => new LogicalBounds(Location, Size, Rotation), () => new Margins(Size.X / 4d, Size.X / 4d, Size.Y / 4d, Size.Y / 4d)));
        }
    }
}
