using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the base class for the route move operation.
    /// </summary>
    public abstract class RouteMoveOperationBase : OperationHandle
    {
        /// <summary>
        /// Gets the connection.
        /// </summary>
        protected Connection Connection { get;}

        /// <summary>
        /// Gets the index.
        /// </summary>
        protected int Index { get;}

        /// <summary>
        /// Route captured at drag start; every UpdateRoute rebuilds from this copy, so moves do not
        /// accumulate on top of each other.
        /// </summary>
        protected CustomRoute? StartRoute;

        public RouteMoveOperationBase(IContainer container, Connection connection, int index) :base(container)
        {
            Connection = connection;
            Index = index;
        }

        /// <inheritdoc/>
        protected override void OnStartOperation(MouseData data)
        {
            // Content manipulation starts before the transaction opens and ends after it closes,
            // so the two bracket each other.
            ViewModel.StartContentManipulation(null);
            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
            // The start route is taken inside the transaction, after any correction by the
            // subclass, so that a cancel rolls back to the state shown before the drag.
            StartRoute = CustomRouteCorrecting(Connection.CustomRoute);
        }

        /// <inheritdoc/>
        protected override void OnProceedOperation(MouseData data)
        {
            // The mouse position is converted to model space and snapped before the route sees it.
            UpdateRoute(SnapService.SnapPoint(ViewModel.ToModel(data.Position)));
        }

        /// <inheritdoc/>
        protected override void OnEndOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            ViewModel.EndContentManipulation();
        }

        /// <inheritdoc/>
        protected override void OnCancelOperation(MouseData data)
        {
            // A cancel closes the operation like a normal end but rolls back, so every route
            // assigned during the drag is undone.
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            ViewModel.EndContentManipulation();
        }

        /// <summary>
        /// Correcting the CustomRoute.
        /// </summary>
        protected virtual CustomRoute CustomRouteCorrecting(CustomRoute customRoute) { return customRoute; }

        /// <summary>
        /// When the user moves, the route changes.
        /// </summary>
        /// <param name="point"> new position of selected point.</param>
        protected abstract void UpdateRoute(Vector2D point);
    }
}
