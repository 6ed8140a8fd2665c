/*
 * Bends the cubic segment from point1 to point2 by dragging a point on it. Point1's next handle
 * and point2's previous handle move so that the curve point under the press follows the pointer.
 * Each move restarts from the control points saved at the press, so offsets are not stacked on the
 * previous step. A click inserts a new point instead.
 */
namespace Belrelio.Drawing;

public class MovePathCurveOperation(IContainer container,
    IPathShapePoint point1, IPathShapePoint point2)
    : PathShapeOperationBase(container)
{
    private IPathShapePoint point1 = point1;
    private IPathShapePoint point2 = point2;
    private IPathShape? shape = point1.Figure!.Shape;
    private double t0, g, h;
    private Vector2D mouseStartPoint, ma, mb, mc, md, a, b, c, d;

    private void RecalcAbcd()
    {
        a = point1.Position;
        b = PathShapeUtilities.GetNextControlPoint(point1);
        c = PathShapeUtilities.GetPreviousControlPoint(point2);
        d = point2.Position;
    }

    private void SaveMouseAbcd()
    {
        ma = a;
        mb = b;
        mc = c;
        md = d;
    }

    private void LoadMouseAbcd()
    {
        a = ma;
        b = mb;
        c = mc;
        d = md;
    }

    protected override void OnStartOperation(MouseData data)
    {
        RecalcAbcd();
        SaveMouseAbcd();
        mouseStartPoint = shape!.ToInternalPoint(ViewModel.ToModel(StartPoint));
        // t0 comes from GetCubicBezierParameter for the press point and is clamped to 0.05–0.95 so
        // that g and h below stay above zero. At 0.05, g ≈ 0.135 and h ≈ 0.007.
        t0 = GeometryUtilities.GetCubicBezierParameter(a, b, c, d, mouseStartPoint);
        t0 = MathUtilities.Clamp(t0, 0.05, 0.95);

        g = 3.0 * t0 * (1.0 - t0) * (1.0 - t0);
        h = 3.0 * t0 * t0 * (1.0 - t0);

        ViewModel.StartContentManipulation(null);
        ChangeTracker.BeginTransaction();
        ChangeTracker.BeginOperation();
    }

    protected override void OnProceedOperation(MouseData data)
    {
        LoadMouseAbcd();
        Vector2D delta = shape!.ToInternalPoint(ViewModel.ToModel(data.Position)) - mouseStartPoint;

        double g = this.g, h = this.h;

        // g and h are the Bernstein weights of b and c at t0, so moving b by db and c by dc moves
        // the curve point by g·db + h·dc. Here db = delta·g/(g²+h²) and dc = delta·h/(g²+h²),
        // which add up to exactly delta. At t0 = 0.5, g = h = 0.375 and both handles move by
        // delta/0.75 ≈ 1.33·delta.
        Vector2D newB = b + delta / (g + (h / g) * h), newC = c + delta / (h + (g / h) * g);

        PathShapeUtilities.ChangeOffset(point1, PathControlPointKind.Next, newB - a);
        PathShapeUtilities.ChangeOffset(point2, PathControlPointKind.Previous, newC - d);
    }

    protected override void OnClick(MouseData data)
    {
        ChangeTracker.BeginTransaction();
        Vector2D position = shape!.ToInternalPoint(ViewModel.ToModel(data.Position));
        IPathShapePoint newItem = PathShapeService.AddPointAt(point2.Figure!, position, point2.Figure!.Points.IndexOf(point2));
        PathShapeService.SelectPoint(newItem, false);
        ChangeTracker.CommitTransaction();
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
