/*
 * Models a circuit junction dot. It draws a small circle, hollow or filled with the stroke color,
 * and registers four side ports plus a figure port that connects anywhere on its logical bounds.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

[StoredClass("Circuits.CircuitPoint")]
public class CircuitPoint : CircuitElementBase
{
    public static readonly AutomatedPropertyKey IsFilledPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute]
    public bool IsFilled
    {
        get => GetValue<bool>(IsFilledPropertyKey);
        set => SetValue(IsFilledPropertyKey, value);
    }

    /// <summary>
    /// The box is 4×4 steps, but the drawn circle uses a quarter of it: with SizeStep 1 the radius
    /// is 1 and the diameter 2.
    /// </summary>
    protected override Vector2D ElementSize => new(4, 4);

    protected const string leftPortName = "left", rightPortName = "right", topPortName = "top", bottomPortName = "bottom", figurePortName = "figure";

    protected ConnectionPort CreateFigurePort() => new RectangleFigurePort(this, figurePortName, () => GetLogicalBounds(), null);

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // ElementSize.X / 4 is one step, so the four side ports sit on the drawn circle's edge.
        // Top and bottom also use X, which works because the box is square.
        RegisterPort(leftPortName, new Vector2D(-ElementSize.X / 4, 0), 180);
        RegisterPort(rightPortName, new Vector2D(ElementSize.X / 4, 0), 0);
        RegisterPort(topPortName, new Vector2D(0, -ElementSize.X / 4), 270);
        RegisterPort(bottomPortName, new Vector2D(0, ElementSize.X / 4), 90);
        RegisterPort(CreateFigurePort());
    }

    public ConnectionPort FigurePort
    {
        // Returns the figure port when registered; otherwise the first port, or null when there
        // are none.
        get
        {
            if (Ports.Contains(figurePortName))
                return Ports[figurePortName];
            if (Ports.Count > 0)
                return Ports.First();
            return null;
        }
    }

    protected override void DrawElement(IDrawingContext context, Pen pen)
    {
        var size = ElementSize * SizeStep / 4;
        // When filled, the stroke pattern is used as the fill so the dot is solid in the outline
        // color.
        context.DrawEllipse(Position - size, size * 2, IsFilled ? Stroke : FillPattern.Transparent, pen);
    }
}
