/*
 * Removes custom connection points of the primary selection as the eraser passes over them. A drag
 * opens a transaction at start and erases at every move. It then commits on end or rolls back on
 * cancel, so a whole stroke is undone as one unit. A click erases at a single spot. If an erased
 * point was the tool's selection, that selection is cleared too.
 */
using Belrelio.Diagrams;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides operation for <see cref="CustomPortTool"/> when en eraser is used.
    /// </summary>
    public class EraseCustomPortOperation : OperationHandle
    {
        private CustomPortTool tool;
        /// <summary>
        /// Captured at start or on click. It is null when the primary selection has no custom
        /// points, and then every later step does nothing.
        /// </summary>
        ISupportCustomConnectionPoints element;

        /// <summary>
        /// Create <see cref="EraseCustomPortOperation"/> with specified container and tool.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="tool">The tool that creates the operation.</param>
        public EraseCustomPortOperation(IContainer container, CustomPortTool tool) : base(container)
        {
            this.tool = tool;
        }

        /// <inheritdoc/>
        protected override void OnStartOperation(MouseData data)
        {
            element = SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (element != null)
            {
                // The transaction is opened only when there is an element, which matches the
                // checks in end and cancel that close it.
                ChangeTracker.BeginTransaction();
                Erase(data);
            }
        }

        private void Erase(MouseData data)
        {
            if (element != null)
            {
                var point = GetConnectionPointAt(data.Position);
                if (point != null)
                {
                    element.CustomConnectionPoints.Remove(point);
                    if (tool.SelectedConnectionPoint == point)
                    {
                        tool.SelectedConnectionPoint = null;
                    }
                }
            }
        }

        private CustomConnectionPoint GetConnectionPointAt(Vector2D point)
        {
            if (SelectionService.PrimarySelection is ISupportCustomConnectionPoints e)
            {
                foreach (var p in e.CustomConnectionPoints)
                {
                    // The hit radius here is a fixed 10 view units and does not follow
                    // AdornerScale. Only the first point in range is removed per event.
                    if ((ViewModel.ToView(p.GetPoint()) - point).Length < 10)
                    {
                        return p;
                    }
                }
            }

            return null;
        }

        /// <inheritdoc/>
        protected override void OnProceedOperation(MouseData data)
        {
            if (element != null)
            {
                Erase(data);
            }
        }

        /// <inheritdoc/>
        protected override void OnEndOperation(MouseData data)
        {
            if (element != null)
            {
                ChangeTracker.EndOperation();
                ChangeTracker.CommitTransaction();
            }
        }

        /// <inheritdoc/>
        protected override void OnCancelOperation(MouseData data)
        {
            if (element != null)
            {
                ChangeTracker.EndOperation();
                ChangeTracker.RollbackTransaction();
            }
        }

        /// <inheritdoc/>
        protected override void OnClick(MouseData data)
        {
            element = SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (element != null)
            {
                Erase(data);
            }
        }

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            if (element != null)
            {
                // All ports are drawn with none highlighted, since erasing has no selected point.
                CustomPortAdorner.DrawConnectionPoints(context, element, ViewModel, null);
            }
        }
    }
}
