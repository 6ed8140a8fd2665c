/*
 * Adds points to a path shape being drawn, and creates that shape along with its first point. A
 * press runs CreateNewPoint inside a ChangeTracker transaction, a drag moves the new point, and
 * release commits; cancel rolls the transaction back. A plain click adds a point and commits it in
 * one step. PathShapeService.NewShape carries the shape from one point to the next, and the point
 * field holds the point that a drag moves.
 */
namespace Belrelio.Drawing;

public class CreatePathPointOperation(IContainer container) : PathShapeOperationBase(container)
{
    private IPathShapePoint? point;

    protected override void OnStartOperation(MouseData data)
    {
        ViewModel.StartContentManipulation(null);
        ChangeTracker.BeginTransaction();
        CreateNewPoint(data);
        ChangeTracker.BeginOperation();
    }

    protected override void OnProceedOperation(MouseData data)
    {
        // Drag positions follow the pointer unsnapped; only the first placement goes through
        // SnapService.
        point!.Position = PathShapeService.NewShape!.ToInternalPoint(ViewModel.ToModel(data.Position));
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

    protected override void OnClick(MouseData data)
    {
        ChangeTracker.BeginTransaction();
        CreateNewPoint(data);
        ChangeTracker.CommitTransaction();
    }

    private void CreateNewPoint(MouseData data)
    {
        // This is taken before NewShape is assigned below, because the insert into the model
        // further down must run only for a shape made by this call.
        bool addToModel = PathShapeService.NewShape == null;
        IPathShape shape = PathShapeService.NewShape ?? PathShapeService.CreateShape();

        if (PathShapeService.NewShape == null)
        {
            var figure = shape.CreateFigure();
            shape.Figures.Add(figure);

            PathShapeService.NewShape = shape;
            Container.Resolve<IDefaultValuesService>().SetDefaultValuesTo(shape);
        }

        point = PathShapeService.AddPoint(shape.Figures[0], PathShapeService.NewShape.ToInternalPoint(SnapService.SnapPoint(ViewModel.ToModel(data.Position))));
        PathShapeService.SelectPoint(point, false);

        if (addToModel)
        {
            ViewModel.GetRootElement()!.InsertElement(shape);
            SelectionService.Select(shape, SelectionMode.Replace);
        }

    }

    public override void DrawOverlay(IDrawingContext context)
    {
    }
}
