/*
 * Draws connection ports in view coordinates as a visitor: each Visit overload converts one port
 * kind from model to view and strokes its outline on the given context. When a rectangle figure,
 * ellipse figure or point port matches hitPort, it is drawn in red, and otherwise in blue. Line,
 * ellipse and circle ports always use a blue or blue-violet dash-dot pen, so they never show the
 * hit state. Rotated figure ports are drawn inside a StartTransform/EndTransform pair, and any
 * other port kind draws nothing.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.Connections
{
    public class ConnectionPortPainter : IPortVisitor
    {

        Drawing.DrawingViewModel viewModel;
        Drawing.IDrawingContext context;
        /// <summary>
        /// Compared with == in the Visit methods to pick the red highlight pen.
        /// </summary>
        ConnectionPort hitPort;

        public ConnectionPortPainter(Drawing.DrawingViewModel viewModel, Drawing.IDrawingContext context, ConnectionPort hitPort)
        {
            this.context = context;
            this.viewModel = viewModel;
            this.hitPort = hitPort;
        }

        public void Visit(LinePort port)
        {
            Vector2D start = viewModel.ToView(port.StartPoint);
            Vector2D end = viewModel.ToView(port.EndPoint);
            context.DrawLine(start, end, new Drawing.Pen(new Drawing.SolidFill(Color.BlueViolet), 2, Drawing.LinePattern.DashDot));
        }


        public void Visit(RectangleFigurePort port)
        {
            Drawing.LogicalBounds bounds = port.Bounds;
            Drawing.Pen pen;
            if (hitPort == port)
                pen = new Drawing.Pen(Drawing.FillPattern.Red, 3);
            else
                pen = new Drawing.Pen(Drawing.FillPattern.Blue, 3);
            // The shape is drawn at the origin in a local frame that is turned by bounds.Rotation
            // in radians and placed at the view position of bounds.Location. EndTransform must
            // follow so later drawing is not affected.
            context.StartTransform(AffineTransform.CreateRotateTransform(bounds.Rotation.ConvertToRadians()) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
            context.DrawRectangle(Vector2D.Empty, viewModel.SizeToView(bounds.Size), 0, null, pen);
            context.EndTransform();
        }

        public void Visit(EllipseFigurePort port)
        {
            Drawing.LogicalBounds bounds = port.Bounds;
            Drawing.Pen pen;
            if (hitPort == port)
                pen = new Drawing.Pen(Drawing.FillPattern.Red, 3);
            else
                pen = new Drawing.Pen(Drawing.FillPattern.Blue, 3);
            context.StartTransform(AffineTransform.CreateRotateTransform(bounds.Rotation.ConvertToRadians()) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
            context.DrawEllipse(Vector2D.Empty, viewModel.SizeToView(bounds.Size), null, pen);
            context.EndTransform();
        }


        public void Visit(EllipsePort port)
        {
            Drawing.LogicalBounds bounds = port.Bounds;
            // The hit state is ignored here, and the port is always dashed blue.
            Drawing.Pen pen = new Drawing.Pen(Drawing.FillPattern.Blue, 2, Drawing.LinePattern.DashDot);
            context.StartTransform(AffineTransform.CreateRotateTransform(bounds.Rotation.ConvertToRadians()) * AffineTransform.CreateTranslateTransform(viewModel.ToView(bounds.Location)));
            context.DrawEllipse(Vector2D.Empty, viewModel.SizeToView(bounds.Size), null, pen);
            context.EndTransform();
        }

        public void Visit(CirclePort port)
        {
            // The bounding square comes from the center and radius. For example, center (50,50)
            // with radius 10 gives location (40,40) and size (20,20).
            Rectangle2D rect = new Rectangle2D(port.Center - new Vector2D(port.Radius, port.Radius), new Vector2D(port.Radius * 2, port.Radius * 2));
            Drawing.Pen pen = new Drawing.Pen(Drawing.FillPattern.Blue, 2, Drawing.LinePattern.DashDot);
            context.DrawEllipse(viewModel.ToView(rect.Location), viewModel.SizeToView(rect.Size), null, pen);
        }

        public void Visit(PointPort port)
        {
            Vector2D position = viewModel.ToView(port.Point);
            // The cross size follows the adorner scale and not the zoom. A scale of 1.5 gives a
            // half-size of 15.
            var r = 10 * viewModel.DrawingView.AdornerScale;
            var pen = Drawing.Pen.Blue;
            if (hitPort == port)
            {
                pen = Drawing.Pen.Red;
                // A hit point port also gets a 2r square around its cross.
                context.DrawRectangle(position - new Vector2D(r, r), new Vector2D(2 * r, 2 * r), 0, null, pen);
            }
            // The two diagonals together draw an X centered on the port point.
            context.DrawLine(position - new Vector2D(r, r), position + new Vector2D(r, r), pen);
            context.DrawLine(position - new Vector2D(r, -r), position + new Vector2D(r, -r), pen);
        }

        public void VisitUnknown(ConnectionPort port)
        {

        }
    }
}
