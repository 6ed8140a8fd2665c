/*
 * Models a door or window opening that sits in a wall in a floor plan. Its centre, width and
 * rotation define a rectangle. The rectangle's height is the thickness of the wall port it is
 * hooked to, or its own Thickness when it is free. GetPoint maps local offsets into diagram space,
 * and every corner, border point, bounding box and port is built from it. When the centre port is
 * moved by a wall connection, the callback updates Center, turns the element to follow the wall's
 * direction and moves it in front of the wall in z-order. Subclasses override DrawContent and
 * reuse the background helpers and border points.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans;

public class FloorPlanHitch : VisualElement, ISupportThickness
{
    public static readonly AutomatedPropertyKey CenterPropertyKey = new AutomatedPropertyKey(new Vector2D(0, 0));

    [AutomatedProperty]
    [UpdatesVisuals(true)]
    [UpdateConnections]
    public Vector2D Center
    {
        get => (Vector2D)GetValue(CenterPropertyKey);
        set => SetValue(CenterPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey();

    /// <summary>
    /// Width may be stored negative or tiny; geometry reads AbsoluteWidth instead.
    /// </summary>
    [AutomatedProperty(DefaultValue = 48.0, IsNotNull = true)]
    [UpdatesVisuals(true)]
    [UpdateConnections]
    public double Width
    {
        get => (double)GetValue(WidthPropertyKey);
        set => SetValue(WidthPropertyKey, value);
    }

    /// <summary>
    /// Clamps to at least 1. For example, a Width of -0.5 gives 1, and -30 gives 30. The setter
    /// writes the clamped value back.
    /// </summary>
    public double AbsoluteWidth
    {
        get => Math.Max(1.0, Math.Abs(Width));
        set => Width = Math.Max(1.0, Math.Abs(value));
    }

    public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();

    /// <summary>
    /// Stored in degrees; GetPoint converts it to radians.
    /// </summary>
    [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdateConnections]
    public double Rotation
    {
        get => (double)GetValue(RotationPropertyKey);
        set => SetValue(RotationPropertyKey, value);
    }

    public static readonly AutomatedPropertyKey RotationInvertPropertyKey = new AutomatedPropertyKey();

    /// <summary>
    /// Chooses whether the hooked rotation adds +90 or -90 to the wall's direction, flipping which
    /// side the element faces.
    /// </summary>
    [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdateConnections]
    public bool RotationInvert
    {
        get => (bool)GetValue(RotationInvertPropertyKey);
        set => SetValue(RotationInvertPropertyKey, value);
    }

    /// <summary>
    /// Only used as the height while the element is not hooked to a wall port.
    /// </summary>
    public static readonly AutomatedPropertyKey ThicknessPropertyKey = new AutomatedPropertyKey(20.0);

    [AutomatedProperty]
    [UpdatesVisuals]
    public double Thickness
    {
        get => (double)GetValue(ThicknessPropertyKey);
        set => SetValue(ThicknessPropertyKey, value);
    }

    protected const string centerPortName = "center";

    public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

    [AutomatedProperty]
    [UpdatesVisuals]
    [Styled(typeof(ISupportFill))]
    public FillPattern Fill
    {
        get => (FillPattern)GetValue(FillPropertyKey);
        set => SetValue(FillPropertyKey, value);
    }

    /// <summary>
    /// Follows the host wall's thickness, so an attached opening always fills the wall's depth.
    /// </summary>
    public double Height => 
        ParentWallPort?.Thickness ?? Thickness;

    /// <summary>
    /// Width of the end strips drawn at each end; the border points are inset from the ends by this
    /// amount.
    /// </summary>
    protected virtual double Border => 5.0;

    /// <summary>
    /// Rotates a local offset about the origin by Rotation and adds Center. For example, at
    /// Rotation 90 the offset (24, 0) maps to a point 24 units along the rotated axis.
    /// </summary>
    protected Vector2D GetPoint(double dx, double dy) => Center + new Vector2D(dx, dy).Rotate(GeometryUtilities.ConvertToRadians(Rotation));

    public Vector2D LeftTopPoint => GetPoint(-AbsoluteWidth / 2, -Height / 2);

    public Vector2D LeftCenterPoint => GetPoint(-AbsoluteWidth / 2, 0);

    public Vector2D LeftBottomPoint => GetPoint(-AbsoluteWidth / 2, Height / 2);

    public Vector2D RightTopPoint => GetPoint(AbsoluteWidth / 2, -Height / 2);

    public Vector2D RightCenterPoint => GetPoint(AbsoluteWidth / 2, 0);

    public Vector2D RightBottomPoint => GetPoint(AbsoluteWidth / 2, Height / 2);

    protected Vector2D LeftTopBorderPoint => GetPoint(-AbsoluteWidth / 2 + Border, -Height / 2);

    protected Vector2D LeftBottomBorderPoint => GetPoint(-AbsoluteWidth / 2 + Border, Height / 2);

    protected Vector2D RightTopBorderPoint => GetPoint(AbsoluteWidth / 2 - Border, -Height / 2);

    protected Vector2D RightBottomBorderPoint => GetPoint(AbsoluteWidth / 2 - Border, Height / 2);

    /// <summary>
    /// The logical rectangle starts at the rotated top-left corner, so the resulting box covers the
    /// rotated shape.
    /// </summary>
    public override Rectangle2D GetBoundingBox() => new LogicalBounds(LeftTopPoint, new Vector2D(AbsoluteWidth, Height), Rotation).GetBoundingBox();

    /// <summary>
    /// Order is LT, LB, RB, RT, a closed loop around the rectangle.
    /// </summary>
    public Vector2D[] GetPerimeterPoints() => new Vector2D[] { LeftTopPoint, LeftBottomPoint, RightBottomPoint, RightTopPoint };

    /// <summary>
    /// If the element is not hooked, only the flag changes; the rotation is recomputed on the next
    /// hook.
    /// </summary>
    public void ChangeRotationInvert()
    {
        RotationInvert = !RotationInvert;
        UpdateHookedRotation();
    }

    public override void Draw(IDrawingContext context)
    {
        context.StartOpacityLayer(Opacity, this.GetShadow());
        // Content is skipped when the bounding box area is 1 or less, but the opacity layer is
        // still opened and closed in pairs.
        if (GetBoundingBox().Square > 1)
        {
            if (IsSketch) DrawContent(new SketchDrawingContext(context));
            else DrawContent(context);
        }
        context.EndOpacityLayer();
    }
    protected override void DrawContent(IDrawingContext context) => DrawFullBackground(context);

    /// <summary>
    /// Fills with the Fill property regardless of the name. Without a pen argument it outlines with
    /// the element's normal pen.
    /// </summary>
    protected void DrawWhitePolygon(IDrawingContext context, IEnumerable<Vector2D> points, Pen pen = null) => context.DrawPolygon(points, Fill, pen ?? this.GetPen());

    /// <summary>
    /// A filled outline plus two filled end strips of width Border, which mark the jambs.
    /// </summary>
    protected void DrawFullBackground(IDrawingContext context)
    {
        DrawWhitePolygon(context, GetPerimeterPoints());
        DrawWhitePolygon(context, new[] { LeftTopPoint, LeftTopBorderPoint, LeftBottomBorderPoint, LeftBottomPoint });
        DrawWhitePolygon(context, new[] { RightTopPoint, RightTopBorderPoint, RightBottomBorderPoint, RightBottomPoint });
    }

    /// <summary>
    /// The outer outline is stroked in the fill colour, so the long sides blend into the fill; only
    /// the end strips keep the normal outline.
    /// </summary>
    protected void DrawOpeningBackground(IDrawingContext context)
    {
        DrawWhitePolygon(context, GetPerimeterPoints(), new Pen(Fill, StrokeWidth));
        DrawWhitePolygon(context, new[] { LeftTopPoint, LeftTopBorderPoint, LeftBottomBorderPoint, LeftBottomPoint });
        DrawWhitePolygon(context, new[] { RightTopPoint, RightTopBorderPoint, RightBottomBorderPoint, RightBottomPoint });
    }

    /// <summary>
    /// Looked up lazily and cached once the port exists. It stays null until RegisterPorts has
    /// added the "center" port.
    /// </summary>
    public ConnectionPort CenterPort
    {
        get
        {
            if (centerPort == null && Ports.Contains(centerPortName)) centerPort = Ports[centerPortName];
            return centerPort;
        }
    }
    private ConnectionPort centerPort;

    /// <summary>
    /// Goes from this element's centre port to its connector and then to the master port; it is
    /// null unless that master is a wall port.
    /// </summary>
    protected FloorPlanWallPort ParentWallPort => CenterPort?.GetConnector()?.MasterPort as FloorPlanWallPort;

    public bool IsHooked => ParentWallPort != null;

    private void UpdateHookedRotation()
    {
        if (IsHooked)
        {
            var connector = ParentWallPort.GetConnector();
            // Example: a wall direction of 0 gives a Rotation of -90, or 90 with RotationInvert
            // set.
            Rotation = connector.GetMasterDirection() + (RotationInvert ? 90 : -90);
        }
    }

    private void UpdateZIndex()
    {
        var connector = CenterPort.GetConnector();
        if (connector != null)
        {
            MoveForwards(connector.Master);
        }
    }

    /// <summary>
    /// Only works within a shared parent. If the wall is listed after this element, the element
    /// moves forward by the gap. For example, a wall index of 5 and an element index of 2 move it 3
    /// places, so it draws over the wall.
    /// </summary>
    private void MoveForwards(IConnectable wall)
    {
        if (wall.Parent == Parent)
        {
            var wallIndex = Parent.Elements.IndexOf(wall);
            var doorIndex = Parent.Elements.IndexOf(this);

            if (wallIndex > doorIndex)
            {
                ZOrderUtilities.MoveForwards(new[] { this }, wallIndex - doorIndex);
            }
        }
    }

    protected override void RegisterPorts()
    {
        base.RegisterPorts();
        // When a master moves this port, the callback sets Center first. Then it takes the
        // rotation from the wall and finally fixes the z-order; the rotation step reads the
        // connector that the new connection provides.
        RegisterPort(new PointPort(this, centerPortName, () => Center,
            () => 0,
            (p) =>
            {
                Center = p.GetMasterPoint();
                UpdateHookedRotation();
                UpdateZIndex();
            },
            ConnectionPortType.Inner, false));

        // The end ports sit at the midpoints of the short sides and point outward: Rotation+180 on
        // the left and Rotation on the right. They have no move callback.
        RegisterPort(new PointPort(this, leftPortName, () => GetPoint(-AbsoluteWidth / 2, 0),
            () => Rotation + 180, null, ConnectionPortType.Undefined, false));

        RegisterPort(new PointPort(this, rightPortName, () => GetPoint(AbsoluteWidth / 2, 0),
            () => Rotation, null, ConnectionPortType.Undefined, false));
    }
    protected const string leftPortName = "left";
    protected const string rightPortName = "right";
}
