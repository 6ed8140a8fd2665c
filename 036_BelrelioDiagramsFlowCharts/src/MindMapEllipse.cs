/*
 * Sets up a mind-map ellipse with exactly two connection ports: an elliptical port centered on the
 * shape, and a figure port.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("MindMap.Ellipse")]
    public class MindMapEllipse : EllipseBlock
    {
        protected const string ellipsePortName = "ellipse";

        public EllipsePort EllipsePort
        {
            get { return Ports[ellipsePortName] as EllipsePort; }
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Removing the ports registered by the base leaves only the two added below.
            Ports.Clear();
            RegisterPort(
                new EllipsePort(
                    this, ellipsePortName, () => ToExternalCoords(Size/2), () => Size/2, () => Rotation));
            // The figure port uses the current location, size and rotation, with margins of a
            // quarter of the width and a quarter of the height.
            RegisterPort(new EllipseFigurePort(this, "figure", () => new LogicalBounds(Location, Size, Rotation), () =>
                    {
                        return new Margins(Size.X/4, Size.X/4, Size.Y/4, Size.Y/4);
                    }));
        }
    }
}
