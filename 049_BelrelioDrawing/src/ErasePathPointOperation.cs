/*
 * Erases path points by touch. The press opens a ChangeTracker transaction, the press and each
 * move delete a point near the pointer, and release commits. Cancel commits as well, so points
 * erased before it stay erased. DrawOverlay marks every point of the selected path shapes with a
 * cross so the user can see what can be erased.
 */
namespace Belrelio.Drawing;

public class ErasePathPointOperation(IContainer container) : PathShapeOperationBase(container)
{
    protected override void OnPointerDown(MouseData data)
    {
        ChangeTracker.BeginTransaction();
        DeletePoint(data);
    }

    protected override void OnPointerUp(MouseData data)
    {
        ChangeTracker.CommitTransaction();
    }

    protected override void OnPointerCancel(MouseData data)
    {
        ChangeTracker.CommitTransaction();
    }


    protected override void OnPointerMove(MouseData data)
    {
        DeletePoint(data);
    }

    /// <summary>
    /// Scans the points of each selected path shape in view coordinates and deletes the first one
    /// that lies less than 10 from the pointer. It returns right after, so at most one point goes
    /// per pointer event.
    /// </summary>
    private void DeletePoint(MouseData data)
    {
        foreach (var selected in SelectionService.Selection)
        {
            if (selected is IPathShape s)
            {
                foreach (var figure in s.Figures)
                {
                    foreach (var point in figure.Points)
                    {
                        if ((ViewModel.ToView(s.ToExternalPoint(point.Position)) - data.Position).Length < 10)
                        {
                            PathShapeService.DeleteCollectionPoints([point]);
                            return;
                        }
                    }
                }
            }
        }
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        int size = 10;
        foreach (var selected in SelectionService.Selection)
        {
            if (selected is IPathShape s)
            {
                foreach (var figure in s.Figures)
                {
                    foreach (var point in figure.Points)
                    {
                        var position = ViewModel.ToView(s.ToExternalPoint(point.Position));
                        var pen = Pen.Blue;
                        if (PathShapeService.SelectedPoints.Contains(point))
                        {
                            pen = Pen.Red;
                        }

                        // Two diagonals with a half-size of 10 around the point form an X 20 units
                        // wide. Points in SelectedPoints are red and the rest are blue.
                        context.DrawLine(position - new Vector2D(size, size), position + new Vector2D(size, size), pen);
                        context.DrawLine(position - new Vector2D(size, -size), position + new Vector2D(size, -size), pen);
                    }
                }
            }
        }
    }

}
