/*
 * Provides the shared base for circuit-symbol elements. It stores position, size step, rotation,
 * fill and text settings as automated properties, and draws each symbol in a fixed sequence.
 * Subclasses supply ElementSize and DrawElement and describe their shape in SizeStep units around
 * the element's center. P scales and rotates those units about Position, while PS only scales
 * them. Draw opens an opacity layer, draws the shape (through a sketch wrapper when IsSketch is
 * set), draws the text, then closes the layer. Ports registered through RegisterPort receive
 * delegates rather than fixed points, so they read the element's current Position, SizeStep and
 * Rotation.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;

namespace Belrelio.Diagrams.FlowCharts.Circuits;

public abstract class CircuitElementBase: VisualElement, ISupportFill, ISupportRotation, ISupportText, ISupportTextFill, ISupportTextBackground, IEditableTextWithFormat
{
    /// <summary>
    /// The default is one millimeter converted into the default measure unit. Every symbol
    /// coordinate is a multiple of this value, so changing it rescales the whole symbol. Declared
    /// new, so it hides the inherited key and property.
    /// </summary>
    public new static readonly AutomatedPropertyKey SizeStepPropertyKey =
        new(MeasureUnit.ConvertTo(MeasureUnit.Millimeter, MeasureUnit.DefaultUnit, 1));

    [AutomatedPropertyAttribute(IsNotNull = true), UpdatesVisualsAttribute, UpdateConnectionsAttribute]
    public new double SizeStep
    {
        get => GetValue<double>(SizeStepPropertyKey);
        set => SetValue(SizeStepPropertyKey, value);
    }

    /// <summary>
    /// Position is the element's center: relative point (0, 0) maps here, and GetLogicalBounds
    /// starts its corner half of ElementSize away from it.
    /// </summary>
    public static readonly AutomatedPropertyKey PositionPropertyKey = new(Vector2D.Empty);

    [AutomatedPropertyAttribute(IsNotNull = true), UpdatesVisualsAttribute, UpdateConnectionsAttribute]
    public Vector2D Position
    {
        get => GetValue<Vector2D>(PositionPropertyKey);
        set => SetValue(PositionPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey FillPropertyKey = new();

    [AutomatedPropertyAttribute, UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportFill))]
    public FillPattern Fill
    {
        get => GetValue<FillPattern>(FillPropertyKey);
        set => SetValue(FillPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey RotationPropertyKey = new();

    /// <summary>
    /// Rotation is in degrees; P converts it to radians before rotating relative points.
    /// </summary>
    [AutomatedPropertyAttribute(DefaultValue = 0.0, IsNotNull = true), UpdatesVisualsAttribute, UpdateConnectionsAttribute]
    public double Rotation
    {
        get => GetValue<double>(RotationPropertyKey);
        set => SetValue(RotationPropertyKey, value);
    }

    #region Text Properties

    public static readonly AutomatedPropertyKey FontFamilyPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = "Arial", IsNotNull = true), UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportText))]
    public string FontFamily
    {
        get => GetValue<string>(FontFamilyPropertyKey);
        set => SetValue(FontFamilyPropertyKey, value);
    }


    public static readonly AutomatedPropertyKey FontSizePropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = 20.0, IsNotNull = true), UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportText))]
    public double FontSize
    {
        get => GetValue<double>(FontSizePropertyKey);
        set => SetValue(FontSizePropertyKey, value);
    }

    public static readonly AutomatedPropertyKey IsItalicPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportText))]
    public bool IsItalic
    {
        get => GetValue<bool>(IsItalicPropertyKey);
        set => SetValue(IsItalicPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey IsBoldPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportText))]
    public bool IsBold
    {
        get => GetValue<bool>(IsBoldPropertyKey);
        set => SetValue(IsBoldPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey IsUnderlinePropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportText))]
    public bool IsUnderline
    {
        get => GetValue<bool>(IsUnderlinePropertyKey);
        set => SetValue(IsUnderlinePropertyKey, value);
    }

    public static readonly AutomatedPropertyKey IsStrikeThroughPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportText))]
    public bool IsStrikeThrough
    {
        get => GetValue<bool>(IsStrikeThroughPropertyKey);
        set => SetValue(IsStrikeThroughPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey TextFillPropertyKey = new();

    [AutomatedPropertyAttribute, UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportTextFill))]
    public FillPattern TextFill
    {
        get => GetValue<FillPattern>(TextFillPropertyKey);
        set => SetValue(TextFillPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey TextPropertyKey = new();

    /// <summary>
    /// Changing the text also refreshes OutlineName, which is derived from it.
    /// </summary>
    [AutomatedPropertyAttribute(DefaultValue = "", IsNotNull = true), UpdatesVisualsAttribute, UpdatesProperty(nameof(OutlineName))]
    public string Text
    {
        get => GetValue<string>(TextPropertyKey);
        set => SetValue(TextPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey TextFormatPropertyKey = new();

    [AutomatedPropertyAttribute, UpdatesVisualsAttribute]
    public TextFormat TextFormat
    {
        get => GetValue<TextFormat>(TextFormatPropertyKey);
        set => SetValue(TextFormatPropertyKey, value);
    }

    /// <summary>
    /// This offset is added to Position in canvas units, without SizeStep scaling or rotation, so
    /// the label does not turn with the symbol.
    /// </summary>
    public static readonly AutomatedPropertyKey TextDisplacementPropertyKey =
        new(default(Vector2D));

    [AutomatedPropertyAttribute(IsNotNull = true), UpdatesVisualsAttribute]
    public Vector2D TextDisplacement
    {
        get => GetValue<Vector2D>(TextDisplacementPropertyKey);
        set => SetValue(TextDisplacementPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey TextBackgroundPropertyKey = new();

    [AutomatedPropertyAttribute, UpdatesVisualsAttribute, StyledAttribute(typeof(ISupportTextBackground))]
    public FillPattern TextBackground
    {
        get => GetValue<FillPattern>(TextBackgroundPropertyKey);
        set => SetValue(TextBackgroundPropertyKey, value);
    }

    public override string OutlineName => TextBlockBase.GetTextOutlineName(this, Text);

    #endregion

    #region Presentation

    public static readonly AutomatedPropertyKey FlipElementPropertyKey = new();

    [AutomatedPropertyAttribute(DefaultValue = false, IsNotNull = true), UpdatesVisualsAttribute]
    public bool FlipElement
    {
        get => GetValue<bool>(FlipElementPropertyKey);
        set => SetValue(FlipElementPropertyKey, value);
    }
    #endregion

    /// <summary>
    /// Width and height in SizeStep units, centered on Position. It is used for the bounds and by
    /// subclasses to place ports at the edges.
    /// </summary>
    protected abstract Vector2D ElementSize { get; }

    protected Vector2D P(double x, double y) => P(new Vector2D(x, y));

    /// <summary>
    /// Scales first, then rotates around Position. For example, with Position (100, 50), SizeStep 2
    /// and relative (4, 0): Rotation 0 gives (108, 50), and Rotation 90 puts the point 8 units from
    /// Position, a quarter turn around it.
    /// </summary>
    protected Vector2D P(Vector2D relativePoint) => Position + (relativePoint * SizeStep).Rotate(GeometryUtilities.ConvertToRadians(Rotation));

    protected Vector2D PS(double x, double y) => PS(new Vector2D(x, y));

    /// <summary>
    /// Ignores Rotation, so shapes drawn through it keep their canvas orientation when the element
    /// is rotated.
    /// </summary>
    protected Vector2D PS(Vector2D relativePoint) => Position + relativePoint * SizeStep;

    public LogicalBounds GetLogicalBounds()
    {
        // The corner is the rotated image of (-width/2, -height/2). With ElementSize (10, 8),
        // SizeStep 1, Position (0, 0) and Rotation 0, the corner is (-5, -4) and the size is (10,
        // 8).
        Vector2D point = P(-ElementSize / 2);
        Vector2D elementSize = ElementSize * SizeStep;
        return new LogicalBounds(point, elementSize, Rotation);
    }

    /// <summary>
    /// The axis-aligned box enclosing the rotated logical bounds.
    /// </summary>
    public override Rectangle2D GetBoundingBox() => GetLogicalBounds().GetBoundingBox();

    protected void RegisterPort(string id, Vector2D relativePosition, double rotation)
    {
        // The port's angle is the element's Rotation plus the given offset, so a port given 180
        // keeps facing away from the left edge as the element turns. Every port made here is of
        // Input type.
        RegisterPort(new PointPort(this, id, () => P(relativePosition), () => Rotation + rotation,
        null, ConnectionPortType.Input, false));
    }

    protected void DrawArrow(IDrawingContext context, Vector2D start, Vector2D end, Pen pen, double lenght = 3, double angle = Math.PI / 10)
    {
        // The shaft stops 0.7 of the head length short of the tip so it does not poke through the
        // head. The head is a triangle filled with the pen's stroke, with sides lenght·SizeStep
        // long at ±angle from the shaft. With the defaults and SizeStep 1, the shaft ends 2.1
        // short and the sides are 3 long at ±18°.
        double a = (end - start).Angle;
        context.DrawLine(start, end - Vector2D.FromPolar(SizeStep * lenght * 0.7, a), pen);
        context.DrawPolygon(new Vector2D[] { end, end - Vector2D.FromPolar(SizeStep * lenght, a + angle), end - Vector2D.FromPolar(SizeStep * lenght, a - angle) }, pen.Stroke, null);
    }

    protected void DrawDArrow(IDrawingContext context, Vector2D start, Vector2D end, double width, Pen pen)
    {
        // Draws two parallel arrows, offset by width on each side of the start–end line, with
        // heads 2 steps long at ±22.5°. The width is in canvas units and is not multiplied by
        // SizeStep, so callers pass SizeStep themselves.
        double a = (end - start).Angle, angle = Math.PI * 2 / 16;
        Vector2D v1 = Vector2D.FromPolar(width, a + Math.PI / 2), v2 = Vector2D.FromPolar(width, a - Math.PI / 2);
        DrawArrow(context, start + v1, end + v1, pen, 2, angle);
        DrawArrow(context, start + v2, end + v2, pen, 2, angle);
    }

    /// <summary>
    /// A circle centered on Position with radius in SizeStep units. It does not use Rotation, which
    /// makes no difference to a circle.
    /// </summary>
    protected void DrawEnvelope(IDrawingContext context, double radius, Pen pen, FillPattern fill) => context.DrawEllipse(Position - new Vector2D(radius, radius) * SizeStep,
        new Vector2D(radius * 2, radius * 2) * SizeStep, fill, pen);

    protected void DrawS(IDrawingContext context, Vector2D center, double radius, Pen pen)
    {
        // Center and radius are in canvas units and are not scaled here. Two half-circle arcs of
        // radius r run from center − 2r to center clockwise, then on to center + 2r
        // counterclockwise, forming an S spanning 4r.
        DrawingPathGeometry geometry = new(center - new Vector2D(radius * 2, 0));
        geometry.AddArc(new Vector2D(radius, radius), 0, true, DrawingSweepDirection.Clockwise, center);
        geometry.AddArc(new Vector2D(radius, radius), 0, true, DrawingSweepDirection.CounterClockwise, center + new Vector2D(radius * 2, 0));
        context.DrawGeometry(geometry, null, pen);
    }

    protected void DrawSmallCircle(IDrawingContext context, Pen pen, FillPattern fill)
    {
        // Lead stubs run from x ±5 to ±4, meeting the radius-4 circle, so the body fills a 10-step
        // width. The stubs rotate through P, while the circle stays centered on Position.
        context.DrawLine(P(-5, 0), P(-4, 0), pen);
        context.DrawLine(P(5, 0), P(4, 0), pen);
        DrawEnvelope(context, 4, pen, fill);
    }

    protected void DrawPlus(IDrawingContext context, Vector2D point, Pen pen)
    {
        // Arms extend one SizeStep on each side of the point and stay axis-aligned whatever the
        // Rotation.
        double s = SizeStep;
        context.DrawLine(point - new Vector2D(s, 0), point + new Vector2D(s, 0), pen);
        context.DrawLine(point - new Vector2D(0, s), point + new Vector2D(0, s), pen);
    }

    protected void DrawMinus(IDrawingContext context, Vector2D point, Pen pen)
    {
        double s = SizeStep;
        context.DrawLine(point - new Vector2D(s, 0), point + new Vector2D(s, 0), pen);
    }

    public override void Draw(IDrawingContext context)
    {
        // The opacity layer wraps both shape and text so they fade and cast a shadow together. It
        // must be closed by the EndOpacityLayer call below.
        context.StartOpacityLayer(Opacity, this.GetShadow());
        Pen pen = this.GetPen();
        // Only the shape goes through the sketch wrapper; the text is drawn on the plain context.
        if (IsSketch)
            DrawElement(new SketchDrawingContext(context), pen);
        else
            DrawElement(context, pen);
        DrawText(context);
        context.EndOpacityLayer();
    }

    private void DrawText(IDrawingContext context)
    {
        // Empty or whitespace-only text draws nothing.
        if (!string.IsNullOrWhiteSpace(Text))
        {
            Vector2D textPoint = Position + TextDisplacement;
            context.DrawText(Text, textPoint, TextAlign.Left, new Vector2D(0.5, 0.5), this.GetFont(), TextFill, TextBackground, TextFormat);
        }
    }

    /// <summary>
    /// Implementations place their geometry with P or PS so it follows Position, SizeStep and, for
    /// P, Rotation.
    /// </summary>
    protected abstract void DrawElement(IDrawingContext context, Pen pen);

}
