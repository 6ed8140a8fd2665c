/*
 * Lets the user drag the two control points of a curved connection. The adorner shows handles for
 * connection points 1 and 2 and draws a dashed guide from each handle to an end of the connection.
 * Grabbing a handle starts a CurvedRouteMoveOperation. On each move the operation builds a fresh
 * two-point CustomRoute, overwrites the dragged point with the pointer's model position and
 * assigns the route to the connection.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public class CurvedRouteAdorner : RouteAdornerBase
{
    /// <summary>
    /// Model position used for a handle whose connection point index is past the end of Points.
    /// </summary>
    private readonly Vector2D infPoint = new(-1000, -1000);
    public CurvedRouteAdorner(IContainer container, Connection connection) : base(container, connection)
    {
    }

    protected override OperationHandle CreateOperation(MouseData data, int pointIndex)
    {
        return new CurvedRouteMoveOperation(Container, Connection, pointIndex);
    }

    protected override int GetCount()
    {
        // Always two handles, one for each curve control point.
        return 2;
    }

    protected override Vector2D GetPointAtIndex(int index)
    {
        // Handles are shifted by one, so handle 0 maps to Points[1] and handle 1 to Points[2].
        // With 4 points these are the two inner points.
        var ind = index + 1;
        return ViewModel.ToView(ind < Connection.Points.Count ? Connection.Points[ind] : infPoint);
    }

    protected override int GetRadiusAt(int index)
    {
        return 10;
    }

    protected override Color GetColor()
    {
        return Color.FromArgb(255, 41, 129, 0);
    }
    protected override void DrawPoint(IDrawingContext context, int index)
    {
        if (index < Connection.Points.Count)
        {
            var center = GetPointAtIndex(index);
            // Index * (Count - 1) selects Points[0] for handle 0 and the last point for handle 1.
            // For example, with 4 points handle 1's guide joins Points[2] to Points[3].
            var startCenter = ViewModel.ToView(Connection.Points[index * (Connection.Points.Count - 1)]);
            context.DrawLine(center, startCenter, new Pen(FillPattern.Blue, 1, LinePattern.Dash));
            base.DrawPoint(context, index);
        }
    }
}

public class CurvedRouteMoveOperation : RouteMoveOperationBase
{
    public CurvedRouteMoveOperation(IContainer container, Connection connection, int index) : base(container, connection, index)
    {
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        int ind = Index + 1;
        if (ind < Connection.Points.Count)
        {
            var center = ViewModel.ToView(Connection.Points[ind]);
            // Draws the same dashed guide as the adorner while the drag is in progress.
            var startCenter = ViewModel.ToView(Connection.Points[Index * (Connection.Points.Count - 1)]);
            context.DrawLine(center, startCenter, new Pen(FillPattern.Blue, 1, LinePattern.Dash));
        }
    }

    protected override void UpdateRoute(Vector2D point)
    {
        var route = new CustomRoute();
        // If the route had exactly two custom points at drag start, those are kept. Otherwise the
        // connection's current Points[1] and Points[2] seed the new route.
        if (StartRoute.Points.Count == 2)
        {
            route.Points.Add(new CustomRoutePoint() { Point = StartRoute.Points[0].Point });
            route.Points.Add(new CustomRoutePoint() { Point = StartRoute.Points[1].Point });
        }
        else
        {
            var points = Connection.Points;
            route.Points.Add(new CustomRoutePoint() { Point = points[1] });
            route.Points.Add(new CustomRoutePoint() { Point = points[2] });
        }
        // Only the dragged control point (Index 0 or 1) takes the pointer position, and the other
        // keeps its seeded value.
        route.Points[Index].Point = point;
        Connection.CustomRoute = route;
    }
}
