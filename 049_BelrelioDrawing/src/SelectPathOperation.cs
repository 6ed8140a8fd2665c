/*
 * Selects every element the pointer passes over while drawing a stroke. Each move records the view
 * position and adds the element that Outward() returns for the hit-test result to toSelect.
 * Release applies the set with Xor under Shift or selectMany, and with Replace otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Dispatch;

namespace Belrelio.Drawing;

public class SelectPathOperation(IContainer container, bool selectMany) : OperationHandle(container)
{
    private bool selectMany = selectMany;
    private HashSet<IDrawingElement?>? toSelect;
    private List<Vector2D>? points;
    private DrawingPathGeometry? geometry;
    private Pen pen = new Pen(new SolidFill(Color.Blue), 1, LinePattern.Dash, 0.0);

    protected override void OnStartOperation(MouseData data)
    {
        toSelect = [];
        points = [];
    }

    protected override void OnProceedOperation(MouseData data)
    {
        points!.Add(data.Position);

        var element = ViewModel.HitTest(ViewModel!.ToModel(data.Position)).Outward();

        if (element != null && !toSelect!.Contains(element))
        {
            toSelect.Add(element);
        }

        // Clearing the cached geometry makes DrawOverlay rebuild the stroke including the new
        // point.
        geometry = null;
    }

    protected override void OnEndOperation(MouseData data)
    {
        if (data.ShiftPressed || selectMany)
        {
            SelectionService.SelectMany(toSelect, SelectionMode.Xor);
        }
        else
        {
            SelectionService.SelectMany(toSelect, SelectionMode.Replace);
        }
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        // The dashed stroke is drawn only once there are more than two points.
        if (points != null && points.Count > 2)
        {
            if (geometry == null)
            {
                geometry = new DrawingPathGeometry(points[0], false, false);
                for (var i = 1; i < points.Count; i++)
                {
                    geometry.AddLine(points[i]);
                }
            }

            context.DrawGeometry(geometry, null, pen);
        }
    }
}
