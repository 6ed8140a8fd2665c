/*
 * Selects elements with a freehand lasso drawn in view coordinates. Every pointer position is
 * added to points, and the shape built from them is hit-tested against each candidate's bounding
 * box. This runs live while dragging when showHighlight is set and once more at release, where the
 * result is applied with Xor under Shift or selectMany and with Replace otherwise. With holding
 * set, a translucent circle marks the pointer and a click opens the smart-tag popup.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing;

public class SelectPathLassoOperation(IContainer container, bool selectMany, bool holding, bool showHighlight = true) : OperationHandle(container)
{
    private readonly bool selectMany = selectMany;
    private readonly bool holding = holding;
    private readonly bool intersectMode;
    private readonly bool showHighlight = showHighlight;
    private readonly List<Vector2D> points = [];
    private readonly List<IDrawingElement?> selection = [];

    protected override void OnStartOperation(MouseData data)
    {
        points.Clear();
        points.Add(data.Position);
    }

    protected override void OnProceedOperation(MouseData data)
    {
        points.Add(data.Position);

        if (showHighlight)
        {
            UpdateSelection(data);
        }
    }

    private void UpdateSelection(MouseData data)
    {
        selection.Clear();

        var geometry = CreateSelectionGeometry();
        var drawingProcessor = Container.Resolve<IDrawingProcessor>();
        var elements = ViewModel.GetElementsOnSurface(data.CtrlPressed);

        foreach (var element in elements)
        {
            var elementBounds = ViewModel.ToView(element!.GetBoundingBox());

            // An element counts only when all four corners of its view-space bounding box hit-test
            // inside the lasso's fill with zero tolerance.
            if (
                drawingProcessor.HitTestFill(geometry, elementBounds.BottomLeft, 0) &&
                drawingProcessor.HitTestFill(geometry, elementBounds.BottomRight, 0) &&
                drawingProcessor.HitTestFill(geometry, elementBounds.TopLeft, 0) &&
                drawingProcessor.HitTestFill(geometry, elementBounds.TopRight, 0))
            {
                selection.Add(element);
            }
        }
    }

    protected override void OnEndOperation(MouseData data)
    {
        // The selection is recomputed here because, with showHighlight off, none was built during
        // the drag.
        UpdateSelection(data);

        if (data.ShiftPressed || selectMany)
        {
            SelectionService.SelectMany(selection, SelectionMode.Xor);
        }
        else
        {
            SelectionService.SelectMany(selection, SelectionMode.Replace);
        }
    }

    protected override void OnClick(MouseData data)
    {
        if (holding)
        {
            var smartExecutor = Container.Resolve<ISmartTagExecutor>();
            var items = new List<SmartTagItem>();
            smartExecutor.ShowSmartTagsPopup(items, data.Position);
        }
    }

    protected override void OnPointerUp(MouseData data)
    {
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        if (holding)
        {
            // The circle is centred on CurrentPoint with a radius of size. At an AdornerScale of 1
            // it fills a 120-unit square starting 60 units up and left.
            var size = 60 * ViewModel.DrawingView.AdornerScale;
            context.DrawEllipse(CurrentPoint - new Vector2D(size), new Vector2D(size * 2), new SolidFill(Color.FromArgb(90, 200, 200, 200)), null);
        }

        if (IsMoved)
        {
            if (showHighlight)
            {
                AdornerPainter.DrawSelectionHighlight(context, selection, ViewModel);
            }

            AdornerPainter.DrawLasso(CreateSelectionGeometry(), context);
        }
    }


    private DrawingPathGeometry CreateSelectionGeometry()
    {
        // The first point starts the path and each later one adds a straight line; the lasso is
        // rebuilt from all points each time it is needed.
        var geometry = new DrawingPathGeometry(points[0], true, true);
        for (var i = 1; i < points.Count; i++)
        {
            geometry.AddLine(points[i]);
        }
        return geometry;
    }
}
