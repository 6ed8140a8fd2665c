/*
 * Editing tool for text margins. When it is switched on it builds, from the current selection, a
 * lazily created group of adorners: eight margin handles for each element that supports text
 * margins, plus text-position handles for text blocks and connections. The group is dropped when
 * the tool is switched on and whenever the selection changes, and the next read of AdornerGroup
 * builds it again. The static helpers work out the margin rectangle that both the handles and the
 * dashed overlay use.
 */
using System.Linq;
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams;

public class TextMarginTool : SelectToolBase
{
    private AdornerGroup? adornerGroup;


    public TextMarginTool(IContainer container) 
        : base(container)
    {
    }

    public static Vector2D GetMarginPoint(IContainer container, IDrawingElement element, Vector2D relativePoint)
    {
        return GetMarginBounds(container, element).GetPoint(relativePoint);
    }

    /// <summary>
    /// Shrinks the element's logical bounds by its actual margins. The new origin is the (Left,
    /// Top) inset mapped to external coordinates, and the rotation is kept. Elements without margin
    /// support get default bounds, and null margins leave the bounds unchanged.
    /// </summary>
    public static LogicalBounds GetMarginBounds(IContainer container, IDrawingElement element)
    {
        if (element is ISupportTextMargins margins)
        {
            var bounds = container.Resolve<ITransformer>(element).GetLogicalBounds();
            var actualMargins = margins.ActualTextMargins;
            if (actualMargins is not null)
            {
                var p = bounds.ToExternalCoords(new Vector2D(actualMargins.Left, actualMargins.Top));
                bounds = new LogicalBounds(p, bounds.Size - new Vector2D(actualMargins.Left + actualMargins.Right, actualMargins.Top + actualMargins.Bottom), bounds.Rotation);
            }
            return bounds;
        }

        return default;
    }

    public static LogicalBounds GetElementBounds(IContainer container, IDrawingElement element)
    {
        return container.Resolve<ITransformer>(element).GetLogicalBounds();
    }
    
    /// <summary>
    /// Elements that support text placement have margins only while their placement is Default.
    /// Other elements qualify when they support text margins.
    /// </summary>
    public static bool HasMargin(IDrawingElement element)
    {
        if (element is ISupportTextMargins)
        {
            if (element is ISupportTextPlacement textPlacement)
            {
                return textPlacement.TextPlacement is TextPlacement.Default;
            }

            return true;
        }

        return false;
    }

    private void CreateAdorners()
    {
        adornerGroup = new AdornerGroup(Container);
        // Handles are added even when HasMargin is false, and the adorner's IsVisible hides them
        // in that case. Corner handles are flagged 2D and edge-midpoint handles are not.
        foreach (var item in SelectionService.Selection.OfType<Element>())
        {
            if (item is ISupportTextMargins)
            {
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.BottomRight, true));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.TopLeft, true));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.BottomLeft, true));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.TopRight, true));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.BottomCenter, false));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.TopCenter, false));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.CenterLeft, false));
                adornerGroup.Adorners.Add(new TextMarginAdorner(Container, item, ResizePoint.CenterRight, false));
            }

            if (item is TextBlockBase textBlock)
            {
                adornerGroup.Adorners.Add(new TextBlockTextPositionAdorner(Container, textBlock));
            }

            if (item is Connection connection)
            {
                adornerGroup.Adorners.Add(new ConnectionTextPositionAdorner(Container, connection));
            }
        }
    }

    protected override Adorner AdornerGroup
    {
        get
        {
            // Built on first read after SwitchOn or a selection change.
            if (adornerGroup is null)
            {
                CreateAdorners();
            }

            return adornerGroup!;
        }
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        DrawMargins(context);
        base.DrawOverlay(context);
    }

    public void DrawMargins(IDrawingContext context)
    {
        // Draws the margin rectangle as a dashed red outline through its four corners, given as
        // relative points. Repeating p1 at the end closes the outline.
        foreach (var item in SelectionService.Selection.OfType<Element>())
        {
            if (HasMargin(item))
            {
                Pen pen = new Pen(FillPattern.Red, 1, LinePattern.Dash);

                Vector2D p1 = ViewModel.ToView(GetMarginPoint(Container, item, new Vector2D(0, 0)));
                Vector2D p2 = ViewModel.ToView(GetMarginPoint(Container, item, new Vector2D(0, 1)));
                Vector2D p3 = ViewModel.ToView(GetMarginPoint(Container, item, new Vector2D(1, 1)));
                Vector2D p4 = ViewModel.ToView(GetMarginPoint(Container, item, new Vector2D(1, 0)));

                context.DrawPolyline(new Vector2D[] { p1, p2, p3, p4, p1 }, pen);
            }
        }
    }

    /// <summary>
    /// Clears the group before subscribing, so adorners are rebuilt for the selection current at
    /// switch-on.
    /// </summary>
    public override void SwitchOn()
    {
        adornerGroup = null;
        SelectionService.SelectionChanged += SelectionService_SelectionChanged;
        base.SwitchOn();
    }

    public override void SwitchOff()
    {
        // Unsubscribes so that selection changes no longer reach this tool while it is off.
        SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
        base.SwitchOff();
    }

    private void SelectionService_SelectionChanged(object? sender, EventArgs e)
    {
        adornerGroup = null;
    }


    /// <summary>
    /// Empty override: moving the selection has no effect while this tool is active.
    /// </summary>
    protected override void MoveSelection(Vector2D delta)
    {
    }
}
