/*
 * Creates or drags a custom connection point of the primary selection. Given an existing point, a
 * drag moves it. Given null, start adds a new point with a fresh Guid id at the snapped press
 * position and selects it in the tool. Moves set the position from the snapped pointer, and end
 * commits or cancel rolls back the whole transaction, including any creation. A click inside the
 * selection's logical bounds adds a point in its own transaction. A click outside, or with no
 * eligible selection, tries to select the element under the pointer.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides operation for <see cref="CustomPortTool"/> that can create new and move existing custom points.
    /// </summary>
    public class MoveCustomPortOperation : OperationHandle
    {
        private CustomConnectionPoint connectionPoint;
        private CustomPortTool tool;
        /// <summary>
        /// Null when the primary selection does not support custom points; then every handler skips
        /// its work.
        /// </summary>
        ISupportCustomConnectionPoints element;

        /// <summary>
        /// Create <see cref="MoveCustomPortOperation"/> with specified container, tool and point.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="tool">The tool that creates the operation.</param>
        /// <param name="connectionPoint">The custom connection point.</param>
        public MoveCustomPortOperation(IContainer container, CustomPortTool tool, CustomConnectionPoint connectionPoint) : base(container)
        {
            this.connectionPoint = connectionPoint;
            this.tool = tool;
        }

        /// <inheritdoc/>
        protected override void OnStartOperation(MouseData data)
        {
            element = SelectionService.PrimarySelection as ISupportCustomConnectionPoints;
            if (element != null)
            {
                ChangeTracker.BeginTransaction();
                if (connectionPoint == null)
                {
                    // The point is created before BeginOperation, inside the same transaction, so
                    // a cancel removes the new point as well.
                    CreateConnectionPoint(data);
                }

                ChangeTracker.BeginOperation();
            }
        }

        private void CreateConnectionPoint(MouseData data)
        {
            if (element != null)
            {
                connectionPoint = new CustomConnectionPoint() { Id = Guid.NewGuid().ToString() };
                element.CustomConnectionPoints.Add(connectionPoint);
                var point = SnapService.SnapPoint(ViewModel.ToModel(data.Position));
                // On creation the position comes from CalculatePosition, while drags use
                // CalculatePositionInBounds.
                connectionPoint.Position = connectionPoint.CalculatePosition(point);
                tool.SelectedConnectionPoint = connectionPoint;
            }
        }

        /// <inheritdoc/>
        protected override void OnProceedOperation(MouseData data)
        {
            if (element != null)
            {
                var point = SnapService.SnapPoint(ViewModel.ToModel(data.Position));
                // connectionPoint is set here, because start either received it or created it
                // whenever element was found.
                connectionPoint.Position = connectionPoint.CalculatePositionInBounds(point);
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
                if (Container.Resolve<ITransformer>(element).GetLogicalBounds().Contains(ViewModel.ToModel(data.Position)))
                {
                    // When the operation was built for an existing point, a click inside the
                    // bounds changes nothing.
                    if (connectionPoint == null)
                    {
                        ChangeTracker.BeginTransaction();
                        CreateConnectionPoint(data);
                        ChangeTracker.CommitTransaction();
                    }
                }
                else
                {
                    TrySelect(data);
                }
            }
            else
            {
                TrySelect(data);
            }
        }

        private void TrySelect(MouseData data)
        {
            // The hit is found in model coordinates and passed through Outward. Only an element
            // that supports custom points gets selected; otherwise the selection is left as it is.
            var element = DrawingTreeUtilities.Outward(ViewModel.HitTest(ViewModel.ToModel(data.Position)));
            if (element is ISupportCustomConnectionPoints)
            {
                SelectionService.Select(element, SelectionMode.Normal);
            }
        }

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            if (element != null)
            {
                // Highlights the point that is being moved or was just created.
                CustomPortAdorner.DrawConnectionPoints(context, element, ViewModel, connectionPoint);
            }
        }
    }
}
