/*
 * Pointer operation that erases custom connection points under the pointer on the primary
 * selection. A press opens a transaction and erases at the press position, and each move erases
 * again. Release commits and cancel rolls back, so a whole stroke is one change, while a click
 * erases a single point. If the erased point is the tool's selected point, the selection is
 * cleared.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class EraseCustomPortOperation : OperationHandle
    {
        private CustomPortTool tool;
        /// <summary>
        /// Captured on start or on click. It is null when the primary selection has no custom
        /// points, and then every later step does nothing.
        /// </summary>
        private ISupportCustomConnectionPoints element;

        public EraseCustomPortOperation(IContainer container, CustomPortTool tool)
            : base(container)
        {
            this.tool = tool;
        }

        protected override void OnStartOperation(MouseData data)
        {
            this.element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (this.element != null)
            {
                this.ChangeTracker.BeginTransaction();
                this.Erase(data);
            }
        }

        private void Erase(MouseData data)
        {
            if (this.element != null)
            {
                // At most one point, the first within reach, is removed per call.
                CustomConnectionPoint point = this.GetConnectionPointAt(data.Position);
                if (point != null)
                {
                    this.element.CustomConnectionPoints.Remove(point);
                    // Clears the tool's selection so it does not keep a removed point.
                    if (this.tool.SelectedConnectionPoint == point)
                    {
                        this.tool.SelectedConnectionPoint = null;
                    }
                }
            }
        }

        private CustomConnectionPoint GetConnectionPointAt(Vector2D point)
        {
            ISupportCustomConnectionPoints element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (element != null)
            {
                foreach (CustomConnectionPoint p in element.CustomConnectionPoints)
                {
                    // The reach here is a fixed 10 view units, not scaled by AdornerScale as in
                    // the adorner.
                    if ((this.ViewModel.ToView(p.GetPort().GetPoint()) - point).Length < 10)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            if (this.element != null)
            {
                this.Erase(data);
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            if (this.element != null)
            {
                this.ChangeTracker.EndOperation();
                // The commit makes the whole erase stroke one tracked change.
                this.ChangeTracker.CommitTransaction();
            }
        }

        protected override void OnCancelOperation(MouseData data)
        {
            if (this.element != null)
            {
                this.ChangeTracker.EndOperation();
                // Rolling back restores every point erased during the stroke.
                this.ChangeTracker.RollbackTransaction();
            }
        }

        protected override void OnClick(MouseData data)
        {
            this.element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (this.element != null)
            {
                // A click erases at most one point under the pointer.
                this.Erase(data);
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.element != null)
            {
                // Passing null as the selected point draws every custom point blue while erasing.
                CustomPortAdorner.DrawConnectionPoints(context, this.element, this.ViewModel, null);
            }
        }
    }
}
