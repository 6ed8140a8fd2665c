/*
 * Routes pointer input for the custom port tool to a short-lived operation and draws the ports of
 * the primary selection. A press with an eraser starts an erase operation. Any other press that
 * lands within the hit radius of an existing custom point makes that point the tool's selection
 * and starts a move operation. Later move, up and cancel events go to that operation, which is
 * dropped after up or cancel. Clicks only change the selected point, and hit testing uses the same
 * radius search.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents adorner for the custom port tool.
    /// </summary>
    public class CustomPortAdorner : Adorner
    {
        /// <summary>
        /// Holds the operation in progress between pointer down and pointer up or cancel. It stays
        /// null when a non-eraser press missed every custom point, and then moves and releases do
        /// nothing here.
        /// </summary>
        private OperationHandle operation;

        /// <summary>
        /// Create <see cref="CustomPortAdorner"/> with specified container and tool.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="tool">The tool that uses this adorner.</param>
        public CustomPortAdorner(IContainer container, CustomPortTool tool) : base(container)
        {
            Tool = tool;
        }

        private CustomPortTool Tool
        {
            get;
        }

        /// <inheritdoc/>
        protected override void OnPointerDown(MouseData data)
        {
            if (data.IsEraser)
            {
                operation = new EraseCustomPortOperation(Container, Tool);
            }
            else
            {
                var point = GetConnectionPointAt(data.Position);
                if (point != null)
                {
                    Tool.SelectedConnectionPoint = point;
                    operation = new MoveCustomPortOperation(Container, Tool, point);
                }
            }

            // Nothing happens here when a non-eraser press hit no custom point.
            operation?.PointerDown(data);
        }

        /// <inheritdoc/>
        protected override void OnPointerMove(MouseData data)
        {
            operation?.PointerMove(data);
        }

        /// <inheritdoc/>
        protected override void OnPointerUp(MouseData data)
        {
            if (operation != null)
            {
                operation.PointerUp(data);
                operation = null;
            }
        }

        /// <inheritdoc/>
        protected override void OnPointerCancel(MouseData data)
        {
            if (operation != null)
            {
                operation.PointerCancel(data);
                operation = null;
            }
        }

        /// <inheritdoc/>
        public override void Draw(IDrawingContext context)
        {
            if (SelectionService.PrimarySelection is ISupportCustomConnectionPoints element)
            {
                DrawConnectionPoints(context, element, ViewModel, Tool.SelectedConnectionPoint);
            }
        }

        /// <summary>
        /// Draw connection points for the specified element. 
        /// </summary>
        /// <param name="context">The drawing context.</param>
        /// <param name="element">The drwing element.</param>
        /// <param name="viewModel">The drawing view model.</param>
        /// <param name="selectedPoint">The selected point.</param>
        public static void DrawConnectionPoints(IDrawingContext context, ISupportCustomConnectionPoints element, DrawingViewModel viewModel, CustomConnectionPoint selectedPoint)
        {
            // The cross size and the hit radius both scale with AdornerScale; for example, a scale
            // of 1.5 gives crosses 15 units wide.
            var size = 10 * viewModel.DrawingView.AdornerScale;
            foreach (var p in element.GetKnownPorts())
            {
                // Built-in point ports are drawn in dark gray so they can be told apart from
                // custom ones. Ports that are not a PointPort, or that are flagged as custom, are
                // skipped here.
                if (p is PointPort pp && !pp.IsCustomPort)
                {
                    var pos = viewModel.ToView(pp.Point);
                    AdornerPainter.DrawCrossIcon(context, pos, size, Pen.DarkGray);
                }
            }

            foreach (var p in element.CustomConnectionPoints)
            {
                var pos = viewModel.ToView(p.GetPoint());
                // The selected point is drawn red and all others blue; the match is by equality
                // with selectedPoint, so a null selection leaves every point blue.
                AdornerPainter.DrawCrossIcon(context, pos, size, p == selectedPoint ? Pen.Red : Pen.Blue);
            }
        }

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            Draw(context);
        }

        private CustomConnectionPoint GetConnectionPointAt(Vector2D point)
        {
            if (SelectionService.PrimarySelection is ISupportCustomConnectionPoints e)
            {
                foreach (var p in e.CustomConnectionPoints)
                {
                    // Distance is measured in view coordinates, so the radius of 10 × AdornerScale
                    // stays the same on screen at any zoom. When points overlap, the first one in
                    // collection order wins.
                    if ((ViewModel.ToView(p.GetPoint()) - point).Length < 10 * ViewModel.DrawingView.AdornerScale)
                    {
                        return p;
                    }
                }
            }

            return null;
        }

        /// <inheritdoc/>
        protected override void OnClick(MouseData data)
        {
            var point = GetConnectionPointAt(data.Position);
            // Clicking away from every point sets null, which clears the selection.
            Tool.SelectedConnectionPoint = point;
        }

        /// <inheritdoc/>
        public override bool HitTest(Vector2D point)
        {
            return GetConnectionPointAt(point) != null;
        }

    }
}
