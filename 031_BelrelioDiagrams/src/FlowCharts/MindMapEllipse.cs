using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Block in shape of ellipse.
/// </summary>
[StoredClass("MindMap.Ellipse")]
public class MindMapEllipse : EllipseBlock
{
    /// <summary>
    /// Name of the ellipse connection port.
    /// </summary>
    protected const string ellipsePortName = "ellipse";

    /// <summary>
    /// Ellipse connection port.
    /// </summary>
    public EllipsePort EllipsePort => Ports[ellipsePortName] as EllipsePort;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // The inherited ports are cleared first so only the two ports added below remain.
        Ports.Clear();

        // The port works on the centre in external coordinates and uses half the size as its
        // radii, so it follows the shape's rotation.
        RegisterPort(
            new EllipsePort(this, ellipsePortName, () => ToExternalCoords(Size / 2),
                () => Size / 2,
                () => Rotation));

        // Insets are a quarter of the width on left and right and a quarter of the height on top
        // and bottom.
        RegisterPort(
            new EllipseFigurePort(this, figurePortName,
            () => new(Location, Size, Rotation),
            () => new(Size.X / 4, Size.X / 4, Size.Y / 4, Size.Y / 4)));
    }
}
