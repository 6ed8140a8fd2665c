/*
 * A draggable handle that edits an element's custom text margins, placed at a corner or edge
 * midpoint of the margin rectangle. The handle's position is always read from TextMarginTool, so
 * it follows the current margins. Dragging happens in the element's internal coordinates, where
 * the element spans from (0,0) to its size. The new margins are then worked out from the resized
 * margin rectangle.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public class TextMarginAdorner : PointAdornerBase
{
    private LogicalBounds elementBounds;
    private ISupportTextMargins? supportMargins;
    private Rectangle2D startMarginRectangle;
    private Rectangle2D internalRect;
    private Vector2D startPoint;

    public TextMarginAdorner(IContainer container, IDrawingElement element, ResizePoint resizePoint, bool is2D)
        : base(container, element)
    {
        ResizePoint = resizePoint;
        Is2D = is2D;
    }

    public ResizePoint ResizePoint { get; }

    public bool Is2D { get; }

    protected override bool IsVisible => TextMarginTool.HasMargin(Element);

    public override Vector2D Point
    {
        // The setter does nothing, because the handle's position comes from the margins that
        // OnProceedOperation writes.
        get => TextMarginTool.GetMarginPoint(Container, Element, ResizePoint.ControlPoint);
        set { }
    }

    public override void DrawOverlay(IDrawingContext context)
    {
    }

    protected override Color GetColor() =>Color.Red;

    /// <summary>
    /// Handles are larger when the pointer is not a mouse. Corner handles (Is2D) are also larger
    /// than edge handles.
    /// </summary>
    protected override double GetRadius()
    {
        if (PointerType == MousePointerType.Mouse)
        {
            return Is2D ? 8 : 6;
        }

        return Is2D ? 15 : 10;
    }

    /// <summary>
    /// Captures the element's bounds, its internal rectangle and its starting margin rectangle.
    /// startPoint is the handle's spot on that rectangle; for ControlPoint (1,1) it is the
    /// rectangle's location plus its size, the bottom-right corner. Element is assumed to implement
    /// ISupportTextMargins.
    /// </summary>
    protected override void OnStartOperation(MouseData data)
    {
        elementBounds = Container.Resolve<ITransformer>(Element).GetLogicalBounds();
        supportMargins = Element as ISupportTextMargins;
        internalRect = new Rectangle2D(Vector2D.Empty, elementBounds.Size);
        startMarginRectangle = supportMargins!.ActualTextMargins.ApplyMargins(internalRect);
        startPoint = ResizePoint.ControlPoint.MultiplyComponents(startMarginRectangle.Size) + startMarginRectangle.Location;
    }

    protected override void OnProceedOperation(MouseData data)
    {
        // The pointer goes from view to model to internal coordinates and is clamped to the
        // element, so margins cannot go past the element's edges. Directions then masks out the
        // axes this handle does not move.
        var point = internalRect.Clamp(elementBounds.ToInternalCoords(ViewModel.ToModel(data.Position))) - startPoint;
        var delta = (point).MultiplyComponents(ResizePoint.Directions);
        // Moves the edges by delta. With a PivotPoint of (0,0) and a ControlPoint of (1,1), d1 is
        // zero and d2 is delta, so only the size grows.
        var d1 = delta.MultiplyComponents(ResizePoint.PivotPoint);
        var d2 = delta.MultiplyComponents(ResizePoint.ControlPoint) - d1;
        var rect = startMarginRectangle;
        rect.Location += d1;
        rect.Size += d2;
        supportMargins!.CustomTextMargins = CalculateMargins(internalRect, rect);
    }

    /// <summary>
    /// Margins are the gaps between the element rectangle and the margin rectangle, passed as left,
    /// right, top, bottom. For a 100x50 element and an inner rectangle at (10,5) of size 80x40, the
    /// values are 10, 10, 5 and 5.
    /// </summary>
    private Margins CalculateMargins(Rectangle2D rect1, Rectangle2D rect2)
    {
        return new Margins(rect2.Left - rect1.Left, rect1.Right - rect2.Right, rect2.Top - rect1.Top, rect1.Bottom - rect2.Bottom);
    }
}
