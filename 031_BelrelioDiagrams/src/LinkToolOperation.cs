/*
 * Creates a new connection by dragging. On start it inserts the connection into the drawing root,
 * selects it and tries to attach its start port at the press point. Each move repositions both
 * ends from snapped points and tries to attach the end port under the pointer. Release attaches
 * the end and commits; cancel rolls back the transaction. All of this happens inside one
 * change-tracker transaction.
 */
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides operation for connect tool.
    /// </summary>
    public class LinkToolOperation : OperationHandle
    {
        /// <summary>
        /// Create <see cref="LinkToolOperation"/> with specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="newElement">The new element to connect.</param>
        public LinkToolOperation(IContainer container, IConnection newElement)
            : base(container)
        {
            this.newElement = newElement;
            manager = new ConnectTargetsManager(container, newElement);
        }

        private IConnection newElement;
        private IInitializer initializer;
        private Vector2D endPoint;
        private ConnectTargetsManager manager;

        /// <inheritdoc/>
        protected override void OnStartOperation(MouseData data)
        {
            ChangeTracker.BeginTransaction();
            endPoint = data.Position;
            DrawingTreeUtilities.InsertElement(ViewModel.GetRootElement(), newElement);
            // The initializer is resolved for the new connection and used on each move to place
            // its ends.
            initializer = Container.Resolve<IInitializer>(newElement);
            SelectionService.Select(newElement, SelectionMode.Normal);
            ChangeTracker.BeginOperation();
            ViewModel.StartContentManipulation(new object[] { newElement });
            // Port attachment uses the unsnapped pointer position converted to model coordinates,
            // while the geometry on moves uses snapped positions.
            manager.TryConnect(newElement.StartPort, ViewModel.ToModel(StartPoint), null);
        }

        /// <inheritdoc/>
        protected override void OnProceedOperation(MouseData data)
        {
            endPoint = data.Position;

            var t1 = SnapService.SnapPoint(ViewModel.ToModel(StartPoint));
            var t2 = SnapService.SnapPoint(ViewModel.ToModel(endPoint));
            initializer.InitPosition(t1, t2);
            manager.TryConnect(newElement.EndPort, ViewModel.ToModel(data.Position), null);
        }

        /// <inheritdoc/>
        protected override void OnEndOperation(MouseData data)
        {
            // Attachment is tried again at the release position, so the final target matches where
            // the pointer was released.
            manager.TryConnect(newElement.EndPort, ViewModel.ToModel(data.Position), null);
            ViewModel.EndContentManipulation();
            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
        }

        /// <inheritdoc/>
        protected override void OnCancelOperation(MouseData data)
        {
            // Rolling back undoes the changes tracked since BeginTransaction in OnStartOperation,
            // including the insertion.
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            ViewModel.EndContentManipulation();
        }

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            // The size label appears only once the pointer has moved.
            if (IsMoved)
            {
                AdornerPainter.DrawSize(context, ViewModel, SnapService.DrawingMeasureUnit, SnapService.Scale, newElement.GetBoundingBox());
            }

            // Target feedback follows the current pointer position, converted to model
            // coordinates.
            manager.DrawOverlay(context, ViewModel.ToModel(CurrentPoint), null);
        }
    }
}
