/*
 * Creates connections by dragging. While idle, LinkTool tracks the mouse and draws connect targets
 * under it. When a drag starts, it hands a fresh connection from CreateConnection to a
 * LinkToolOperation. That operation opens a transaction, inserts and selects the element, and
 * tries to attach the start port at the press point. Each move snaps both ends, repositions the
 * element through its initializer and tries to attach the end port. Release commits the
 * transaction; cancel rolls it back.
 */
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Инструмент построения соединений
    /// </summary>
    public abstract class LinkTool : SelectToolBase
    {
        /// <inheritdoc/>
        public LinkTool(IContainer container) : base(container)
        {
            // This manager gets null instead of a connection and serves only the idle overlay in
            // DrawOverlay.
            manager = new ConnectTargetsManager(Container, null);
        }

        #region operation

        /// <summary>
        /// Создание соединения для данного инструмента
        /// </summary>
        protected abstract IConnection CreateConnection();

        #endregion

        #region overide

        /// <inheritdoc/>
        public override void MouseMove(MouseData data)
        {
            base.MouseMove(data);
            // Kept in view coordinates; DrawOverlay converts it to model space before drawing
            // targets.
            this.currentPoint = data.Position;
        }

        /// <inheritdoc/>
        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            // Each special operation gets its own new connection, so every drag creates a separate
            // element.
            return new LinkToolOperation(Container, CreateConnection());
        }

        #endregion

        #region state

        private Vector2D currentPoint;

        #endregion

        #region rendering

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            //рисуем привязку, только если мы не рассоединяем конец соединения
            if (Handle == null)
            {
                manager.DrawOverlay(context, ViewModel.ToModel(currentPoint));
            }

            base.DrawOverlay(context);
        }

        #endregion

        private ConnectTargetsManager manager;
    }

    /// <summary>
    /// Операция соединения объектов
    /// </summary>
    public class LinkToolOperation : OperationHandle
    {
        /// <summary>
        /// Новый объект
        /// </summary>
        private IConnection newElement;
        private IInitializer initializer;
        private Vector2D endPoint;
        private ConnectTargetsManager manager;

        /// <summary>
        /// Операция соединения объектов
        /// </summary>
        /// <param name="container">Контэйнер сервисов</param>
        /// <param name="newElement">Новое соединение</param>
        public LinkToolOperation(IContainer container, IConnection newElement)
            : base(container)
        {
            this.newElement = newElement;
            // A second manager, bound to the new element, does the port connecting. It is separate
            // from the tool's own manager.
            manager = new ConnectTargetsManager(container, newElement);
        }

        /// <inheritdoc/>
		protected override void OnStartOperation(MouseData data)
		{
			// The transaction covers the insertion and every drag edit, so a cancel also removes
			// the inserted element.
			ChangeTracker.BeginTransaction();

            endPoint = data.Position;

            ViewModel.GetRootElement().InsertElement(newElement);

            // Resolved after insertion and kept for OnProceedOperation, which calls InitPosition
            // at every move.
            initializer = Container.Resolve<IInitializer>(newElement);

            SelectionService.Select(newElement, SelectionMode.Normal);

            ChangeTracker.BeginOperation();
            this.ViewModel.StartContentManipulation(new[] { newElement });

            // присоединяем ключ в начальной точке
            manager.TryConnect(newElement.StartPort, ViewModel.ToModel(StartPoint));
		}

		/// <inheritdoc/>
		protected override void OnProceedOperation(MouseData data)
		{
            endPoint = data.Position;
            // Both ends are recomputed from the fixed press point and the current position on
            // every move. Pressing at (0,0) and dragging to (100,50) sets the element from the
            // snapped model points of those two.
            var pnt1 = SnapService.SnapPoint(ViewModel.ToModel(StartPoint));
            var pnt2 = SnapService.SnapPoint(ViewModel.ToModel(endPoint));

            initializer.InitPosition(pnt1, pnt2);
            
            // присоединяем ключ в конечной точке
            manager.TryConnect(newElement.EndPort, ViewModel.ToModel(data.Position));
		}

		/// <inheritdoc/>
		protected override void OnEndOperation(MouseData data)
		{
            // присоединяем ключ в конечной точке
            manager.TryConnect(newElement.EndPort, ViewModel.ToModel(data.Position));

			// Success closes in the reverse of the opening order: manipulation, then operation,
			// then the transaction commit.
			ViewModel.EndContentManipulation();
			ChangeTracker.EndOperation();
			ChangeTracker.CommitTransaction();
		}

		/// <inheritdoc/>
		protected override void OnCancelOperation(MouseData data)
		{
			// On cancel, content manipulation ends only after the rollback, unlike in
			// OnEndOperation.
			ChangeTracker.EndOperation();
			ChangeTracker.RollbackTransaction();
			ViewModel.EndContentManipulation();
		}

        #region rendering

        /// <inheritdoc/>
        public override void DrawOverlay(IDrawingContext context)
        {
            // рисуем размер
            if (IsMoved)
                AdornerPainter.DrawSize(context, ViewModel, SnapService.DrawingMeasureUnit, SnapService.Scale,
                    newElement.GetBoundingBox());

            // Target hints are drawn on every call; the size label is drawn only once the mouse
            // has moved.
            manager.DrawOverlay(context, ViewModel.ToModel(CurrentPoint));
        }

        #endregion
    }
}
