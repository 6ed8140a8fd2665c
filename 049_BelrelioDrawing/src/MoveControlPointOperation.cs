/*
 * Drags one control handle of a path point, chosen by pointKind, to the snapped pointer position.
 * Start opens content manipulation, a transaction and an operation in that order; end or cancel
 * closes them in reverse, committing or rolling back. A click does nothing.
 */
namespace Belrelio.Drawing;

public class MoveControlPointOperation(IContainer container,
    IPathShapePoint point, PathControlPointKind pointKind) : 
    PathShapeOperationBase(container)
{
    private IPathShapePoint? point = point;
    private PathControlPointKind pointKind = pointKind;

    protected override void OnStartOperation(MouseData data)
    {
        ViewModel.StartContentManipulation(null);
        ChangeTracker.BeginTransaction();
        ChangeTracker.BeginOperation();
    }

    protected override void OnProceedOperation(MouseData data)
    {
        // The pointer is snapped in model space, then converted into the coordinates of the
        // point's own shape before the handle is moved.
        PathShapeUtilities.MoveControlPoint(point!, pointKind, point!.Figure!.Shape!.ToInternalPoint(SnapService.SnapPoint(ViewModel.ToModel(data.Position))));
    }

    protected override void OnClick(MouseData data)
    {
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
