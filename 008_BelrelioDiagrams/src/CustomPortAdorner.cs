/*
 * Adorner of the custom-port tool that lets the user pick, drag and erase custom connection points
 * on the primary selection. A pointer press starts an erase operation for an eraser, or a move
 * operation when it lands on an existing custom point. Move, up and cancel events go to that
 * operation, and up or cancel then drops it. Drawing marks the element's built-in point ports in
 * dark gray and its custom points in blue, with the tool's selected point in red.
 */
using Belrelio.Drawing.Connections;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class CustomPortAdorner : Adorner
    {
        /// <summary>
        /// Operation for the current press. It is null between presses, and after a press that hit
        /// no point, in which case later pointer events are ignored.
        /// </summary>
        private OperationHandle operation;

        public CustomPortAdorner(IContainer container, CustomPortTool tool)
            : base(container)
        {
            this.Tool = tool;
        }

        private CustomPortTool Tool { get; }

        protected override void OnPointerDown(MouseData data)
        {
            if (data.IsEraser)
            {
                this.operation = new EraseCustomPortOperation(this.Container, this.Tool);
            }
            else
            {
                // Moving existing point
                CustomConnectionPoint connectionPoint = this.GetConnectionPointAt(data.Position);
                // A non-eraser press away from every custom point starts no operation.
                if (connectionPoint != null)
                {
                    // Selecting the point before the operation begins draws it red while it is
                    // dragged.
                    this.Tool.SelectedConnectionPoint = connectionPoint;
                    this.operation = new MoveCustomPortOperation(this.Container, this.Tool, connectionPoint);
                }
            }

            if (this.operation != null)
                this.operation.PointerDown(data);
        }

        protected override void OnPointerMove(MouseData data)
        {
            if (this.operation != null)
            {
                this.operation.PointerMove(data);
            }
        }

        protected override void OnPointerUp(MouseData data)
        {
            if (this.operation != null)
            {
                this.operation.PointerUp(data);
                // Cleared so the next press starts afresh.
                this.operation = null;
            }
        }

        protected override void OnPointerCancel(MouseData data)
        {
            if (this.operation != null)
            {
                this.operation.PointerCancel(data);
                this.operation = null;
            }
        }

        public override void Draw(IDrawingContext context)
        {
            ISupportCustomConnectionPoints element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (element != null)
            {
                DrawConnectionPoints(context, element, this.ViewModel, this.Tool.SelectedConnectionPoint);
            }
        }

        public static void DrawConnectionPoints(IDrawingContext context, ISupportCustomConnectionPoints element, DrawingViewModel viewModel, CustomConnectionPoint selectedPoint)
        {
            // Icon radius is 10 view units scaled by AdornerScale; a scale of 1.5 gives 15.
            double radius = 10 * viewModel.DrawingView.AdornerScale;

            // Draw already existed ports
            foreach (ConnectionPort port in element.GetKnownPorts())
            {
                PointPort pointPort = port as PointPort;
                // Custom ports are skipped here because the second loop draws them with selection
                // colouring.
                if (pointPort != null && !pointPort.IsCustomPort)
                {
                    Vector2D center = viewModel.ToView(pointPort.GetPoint());
                    AdornerPainter.DrawCrossIcon(context, center, radius, Pen.DarkGray);
                }
            }

            // Draw custom ports
            foreach (CustomConnectionPoint point in element.CustomConnectionPoints)
            {
                // The point's model position is converted to view coordinates before the icon is
                // drawn.
                Vector2D center = viewModel.ToView(point.GetPort().GetPoint());
                AdornerPainter.DrawCrossIcon(context, center, radius, point == selectedPoint ? Pen.Red : Pen.Blue);
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            // We should draw the same
            this.Draw(context);
        }

        private CustomConnectionPoint GetConnectionPointAt(Vector2D point)
        {
            ISupportCustomConnectionPoints element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (element != null)
            {
                foreach (CustomConnectionPoint p in element.CustomConnectionPoints)
                {
                    // Returns the first custom point whose view-space centre lies within the
                    // scaled radius; where points overlap, the earlier one in the collection wins.
                    if ((this.ViewModel.ToView(p.GetPort().GetPoint()) - point).Length < 10 * this.ViewModel.DrawingView.AdornerScale)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        protected override void OnClick(MouseData data)
        {
            CustomConnectionPoint point = this.GetConnectionPointAt(data.Position);
            // A click on empty space clears the tool's selection because the lookup returns null.
            this.Tool.SelectedConnectionPoint = point;
        }

        /// <summary>
        /// <see cref="CustomPortAdorner"/> semi-transparent to async mouse events, but we want to handle point clicks, so we will hit only points.
        /// </summary>
        public override bool HitTest(Vector2D point)
        {
            return this.GetConnectionPointAt(point) != null;
        }
    }
}
