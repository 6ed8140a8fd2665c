/*
 * Drags the grabbed path point together with every other selected point. On a click it either
 * selects the point or closes the figure being drawn. The grabbed point is selected first if it
 * isn't already, and its start position is kept in model coordinates; each move then applies only
 * the part of the offset not yet applied.
 */
namespace Belrelio.Drawing;

public class MovePathPointOperation(IContainer container,
    IPathShapePoint point) : PathShapeOperationBase(container)
{
    private IPathShapePoint point = point;
    private Vector2D accumulatedDelta;
    private Vector2D startPointPosition;

    protected override void OnStartOperation(MouseData data)
    {
        if (!PathShapeService.SelectedPoints.Contains(point))
        {
            PathShapeService.SelectPoint(point, data.ShiftPressed || PathShapeService.SelectMany);
        }

        startPointPosition = point.Figure!.Shape!.ToExternalPoint(point.Position);
        accumulatedDelta = Vector2D.Empty;

        ViewModel.StartContentManipulation(null);
        ChangeTracker.BeginTransaction();
        ChangeTracker.BeginOperation();
    }

    protected override void OnProceedOperation(MouseData data)
    {
        // delta is the snapped pointer minus the start position minus what was already applied.
        // From a start of (100,100), a move to (110,100) gives (10,0), and a next move to
        // (115,105) gives (5,5), so the grabbed point sits on the snapped pointer.
        var delta = SnapService.SnapPoint(ViewModel.ToModel(data.Position)) - startPointPosition - accumulatedDelta;
        foreach (var item in PathShapeService.SelectedPoints)
        {
            // Each point is converted through its own shape, because selected points can lie on
            // different shapes.
            Vector2D result = item.Figure!.Shape!.ToExternalPoint(item.Position);
            result += delta;
            item.Position = item.Figure!.Shape!.ToInternalPoint(result);
        }

        accumulatedDelta += delta;
    }

    protected override void OnClick(MouseData data)
    {
        // When CreateNewShapeMode is on and the clicked point is the first of a figure with two or
        // more points, the click closes the new shape's first figure and leaves that mode.
        if (PathShapeService.CreateNewShapeMode && point.Figure!.Points.IndexOf(point) == 0 && point.Figure.Points.Count > 1)
        {
            ChangeTracker.BeginTransaction();
            PathShapeService.CloseCurve(PathShapeService.NewShape!.Figures[0]);
            PathShapeService.CreateNewShapeMode = false;
            ChangeTracker.CommitTransaction();
        }
        else
        {
            PathShapeService.SelectPoint(point, data.ShiftPressed || PathShapeService.SelectMany);
        }
    }

    protected override void OnEndOperation(MouseData data)
    {
        ChangeTracker.EndOperation();
        ChangeTracker.CommitTransaction();
        ViewModel.EndContentManipulation();
    }

    protected override void OnCancelOperation(MouseData data)
    {
        ChangeTracker.EndOperation();
        ChangeTracker.RollbackTransaction();
        ViewModel.EndContentManipulation();
    }

    public override void DrawOverlay(IDrawingContext context)
    {

    }
}
