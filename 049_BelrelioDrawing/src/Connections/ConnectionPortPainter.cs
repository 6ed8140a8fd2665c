/*
 * Draws connection ports as on-screen hints by visiting each port with its concrete type and
 * converting model positions to view coordinates through the view model. The port given to the
 * constructor is the one under the pointer. Figure ports and point ports draw that port in red and
 * all others in blue, while line, ellipse and circle ports use a dashed style with no highlight.
 * DrawOverlay in ConnectTargetsManager creates one painter per call and passes it to each port's
 * Visit.
 */
namespace Belrelio.Drawing.Connections;

public class ConnectionPortPainter : IPortVisitor
{
    private readonly DrawingViewModel viewModel;
    private readonly IDrawingContext context;
    /// <summary>
    /// Compared by reference with each visited port to choose the highlight colour; null when no
    /// port is hit.
    /// </summary>
    private readonly ConnectionPort hitPort;

    public ConnectionPortPainter(DrawingViewModel viewModel, IDrawingContext context, ConnectionPort hitPort)
    {
        this.context = context;
        this.viewModel = viewModel;
        this.hitPort = hitPort;
    }

    public void Visit(LinePort port)
    {
        Vector2D startPoint = viewModel.ToView(port.StartPoint);
        Vector2D endPoint = viewModel.ToView(port.EndPoint);
        context.DrawLine(startPoint, endPoint, new Pen(new SolidFill(Color.BlueViolet), 2, LinePattern.DashDot));
    }

    public void Visit(RectangleFigurePort port)
    {
        LogicalBounds bounds = port.Bounds;
        Pen pen = (hitPort == port) ? new Pen(FillPattern.Red, 3) : new Pen(FillPattern.Blue, 3);
        // The rectangle is drawn at the origin with its size in view units, and the combined
        // rotation and translation place it at the bounds' location and rotation; EndTransform
        // must follow to restore the context.
        context.StartTransform(AffineTransform.CreateRotateTransform(bounds.Rotation.ConvertToRadians()) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
        context.DrawRectangle(Vector2D.Empty, viewModel.SizeToView(bounds.Size), 0, null, pen);
        context.EndTransform();
    }

    public void Visit(EllipseFigurePort port)
    {
        LogicalBounds bounds = port.Bounds;
        Pen pen = (hitPort == port) ? new Pen(FillPattern.Red, 3) : new Pen(FillPattern.Blue, 3);
        context.StartTransform(AffineTransform.CreateRotateTransform(bounds.Rotation.ConvertToRadians()) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
        context.DrawEllipse(Vector2D.Empty, viewModel.SizeToView(bounds.Size), null, pen);
        context.EndTransform();
    }

    public void Visit(EllipsePort port)
    {
        LogicalBounds bounds = port.Bounds;
        Pen pen = new Pen(FillPattern.Blue, 2, LinePattern.DashDot);
        context.StartTransform(AffineTransform.CreateRotateTransform(bounds.Rotation.ConvertToRadians()) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
        context.DrawEllipse(Vector2D.Empty, viewModel.SizeToView(bounds.Size), null, pen);
        context.EndTransform();
    }

    public void Visit(CirclePort port)
    {
        // Builds the square around the circle: centre (50, 50) and radius 10 give location (40,
        // 40) and size (20, 20), which are then converted to view coordinates.
        Rectangle2D circlerectangle = new Rectangle2D(port.Center - new Vector2D(port.Radius, port.Radius), new Vector2D(port.Radius * 2, port.Radius * 2));
        Pen pen = new Pen(FillPattern.Blue, 2, LinePattern.DashDot);
        context.DrawEllipse(viewModel.ToView(circlerectangle.Location), viewModel.SizeToView(circlerectangle.Size), null, pen);
    }

    public void Visit(PointPort port)
    {
        Vector2D pp = viewModel.ToView(port.Point);
        // Half-size of the cross in view units, scaled by AdornerScale; at scale 1 the cross spans
        // 20 units.
        double pointSize = 10.0 * viewModel.DrawingView.AdornerScale;
        Pen pen = Pen.Blue;

        if (hitPort == port)
        {
            pen = Pen.Red;
            // The hit point also gets a red square around the cross, exactly as wide as the cross.
            context.DrawRectangle(pp - new Vector2D(pointSize, pointSize), new Vector2D(2 * pointSize, 2 * pointSize), 0, null, pen);
        }

        // Two diagonals form an X centred on the point.
        context.DrawLine(pp - new Vector2D(pointSize, pointSize), pp + new Vector2D(pointSize, pointSize), pen);
        context.DrawLine(pp - new Vector2D(pointSize, -pointSize), pp + new Vector2D(pointSize, -pointSize), pen);
    }

    /// <summary>
    /// Port types without a dedicated overload draw nothing.
    /// </summary>
    public void VisitUnknown(ConnectionPort port)
    {
    }
}
