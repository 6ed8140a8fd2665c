/*
 * Pointer operation that drags a custom connection point of the primary selection, creating one
 * first when none was given. A press opens a transaction, adds a new point at the snapped press
 * position if needed, then begins an operation. Each move snaps the pointer and stores the new
 * position. Release commits and cancel rolls back, so creation and drag form one change. A click
 * adds a point inside the element's logical bounds, and a click outside them tries to select
 * another element that supports custom points.
 */
using System;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class MoveCustomPortOperation : OperationHandle
    {
        /// <summary>
        /// Null when the operation should create a point; once created it is kept for later moves
        /// and drawing.
        /// </summary>
        private CustomConnectionPoint connectionPoint;
        private CustomPortTool tool;
        /// <summary>
        /// Captured on start or on click; while it is null, move, end and cancel do nothing.
        /// </summary>
        private ISupportCustomConnectionPoints element;

        public MoveCustomPortOperation(IContainer container, CustomPortTool tool, CustomConnectionPoint connectionPoint)
            : base(container)
        {
            this.connectionPoint = connectionPoint;
            this.tool = tool;
        }

        protected override void OnStartOperation(MouseData data)
        {
            this.element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (this.element != null)
            {
                this.ChangeTracker.BeginTransaction();

                if (this.connectionPoint == null)
                {
                    this.CreateConnectionPoint(data);
                }
                // BeginOperation follows creation, inside the same transaction that end or cancel
                // later closes.
                this.ChangeTracker.BeginOperation();
            }
        }

        private void CreateConnectionPoint(MouseData data)
        {
            if (this.element != null)
            {
                // A new GUID string gives each created point its own Id.
                this.connectionPoint = new CustomConnectionPoint()
                {
                    Id = Guid.NewGuid().ToString()
                };
                this.element.CustomConnectionPoints.Add(this.connectionPoint);
                // The pointer is converted from view to model space and then snapped, so new
                // points land on snap positions.
                Vector2D newPoint = this.SnapService.SnapPoint(this.ViewModel.ToModel(data.Position));
                this.connectionPoint.Position = this.connectionPoint.CalculatePosition(newPoint);
                // Selecting it in the tool points adorner drawing and keyboard edits at the new
                // point.
                tool.SelectedConnectionPoint = this.connectionPoint;
            }
        }

        protected override void OnProceedOperation(MouseData data)
        {
            if (this.element != null)
            {
                Vector2D newPoint = this.SnapService.SnapPoint(this.ViewModel.ToModel(data.Position));
                // Moves use CalculatePositionInBounds, while creation uses CalculatePosition.
                this.connectionPoint.Position = this.connectionPoint.CalculatePositionInBounds(newPoint);
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            if (this.element != null)
            {
                this.ChangeTracker.EndOperation();
                this.ChangeTracker.CommitTransaction();
            }
        }

        protected override void OnCancelOperation(MouseData data)
        {
            if (this.element != null)
            {
                this.ChangeTracker.EndOperation();
                this.ChangeTracker.RollbackTransaction();
            }
        }

        protected override void OnClick(MouseData data)
        {
            this.element = this.SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (this.element != null)
            {
                // The click is tested in model space against the element's logical bounds; a click
                // past the right edge goes to TrySelect instead of creating a point.
                if (this.Container.Resolve<ITransformer>(this.element).GetLogicalBounds().Contains(this.ViewModel.ToModel(data.Position)))
                {
                    // A point given at construction is not moved by a click.
                    if (this.connectionPoint == null)
                    {
                        this.ChangeTracker.BeginTransaction();
                        this.CreateConnectionPoint(data);
                        this.ChangeTracker.CommitTransaction();
                    }
                }
                else
                {
                    this.TrySelect(data);
                }
            }
            else
            {
                this.TrySelect(data);
            }
        }

        private void TrySelect(MouseData data)
        {
            // The model-space hit is passed through DrawingTreeUtilities.Outward, and the result
            // is selected exclusively only if it supports custom points; otherwise the selection
            // is left unchanged.
            IDrawingElement hitTest = DrawingTreeUtilities.Outward(this.ViewModel.HitTest(this.ViewModel.ToModel(data.Position)));
            if (hitTest is ISupportCustomConnectionPoints)
            {
                this.SelectionService.Select(hitTest, SelectionMode.Exclusive);
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.element != null)
            {
                // The point being created or dragged is drawn red.
                CustomPortAdorner.DrawConnectionPoints(context, this.element, this.ViewModel, this.connectionPoint);
            }
        }
    }
}
