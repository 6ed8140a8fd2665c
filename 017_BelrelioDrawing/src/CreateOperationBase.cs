/*
 * Creates a new drawing element by dragging. OnStartOperation opens a transaction, inserts the
 * element into the root, selects it and resolves its IInitializer. Each OnProceedOperation snaps
 * both corners and passes them to InitPosition. OnEndOperation commits and OnCancelOperation rolls
 * back. Subclasses change the snapping by overriding SnapStartPoint and SnapEndPoint.
 */
using System;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public abstract class CreateOperationBase : OperationHandle
    {
        private readonly bool fromCenter;
        private readonly bool keepAspect;

        /// <summary>
        /// fromCenter makes the press point the centre of the shape, and keepAspect forces equal
        /// width and height.
        /// </summary>
        public CreateOperationBase(IContainer container, IDrawingElement newElement, bool fromCenter, bool keepAspect)
            : base(container)
        {
            this.NewElement = newElement;
            this.fromCenter = fromCenter;
            this.keepAspect = keepAspect;
        }

        protected IDrawingElement NewElement
        {
            get;
        }

        protected IInitializer Initializer
        {
            get;
            private set;
        }

        protected Vector2D EndPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// Insertion and selection come after BeginTransaction, so they fall inside the transaction
        /// that OnCancelOperation rolls back. BeginOperation comes only after both.
        /// </summary>
        protected override void OnStartOperation(MouseData data)
        {
            this.ChangeTracker.BeginTransaction();
            this.EndPoint = data.Position;
            this.ViewModel.GetRootElement().InsertElement(this.NewElement);
            // The initializer is resolved for this element and used by every OnProceedOperation.
            // It is null until this runs.
            this.Initializer = this.Container.Resolve<IInitializer>(this.NewElement);
            this.SelectionService.Select(this.NewElement, SelectionMode.Replace);
            this.ChangeTracker.BeginOperation();
            this.ViewModel.StartContentManipulation(new object[] { this.NewElement });
        }

        protected override void OnProceedOperation(MouseData data)
        {
            this.EndPoint = data.Position;

            var start = this.SnapStartPoint();
            var end = this.SnapEndPoint();

            // Squares the box on its larger extent while keeping the drag direction. With start
            // (0,0) and end (30,-10), max is 30 and end becomes (30,-30).
            if (this.keepAspect)
            {
                var diff = end - start;
                var max = Math.Max(Math.Abs(diff.X), Math.Abs(diff.Y));
                end = start + new Vector2D(max * Math.Sign(diff.X), max * Math.Sign(diff.Y));
            }

            // Mirrors start through the press point, after the aspect step. With start (10,10) and
            // end (30,20), start becomes (-10,0), so the box is centred on (10,10).
            if (this.fromCenter)
            {
                start = start - (end - start);
            }

            this.Initializer.InitPosition(start, end);
        }

        /// <summary>
        /// StartPoint from the base handle is converted to model space before snapping, and
        /// SnapEndPoint does the same with EndPoint.
        /// </summary>
        protected virtual Vector2D SnapStartPoint()
        {
            return this.SnapService.SnapPoint(this.ViewModel.ToModel(this.StartPoint));
        }

        protected virtual Vector2D SnapEndPoint()
        {
            return this.SnapService.SnapPoint(this.ViewModel.ToModel(this.EndPoint));
        }

        protected override void OnEndOperation(MouseData data)
        {
            this.ViewModel.EndContentManipulation();
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.CommitTransaction();
        }

        /// <summary>
        /// Same calls as OnEndOperation, except the transaction is rolled back and
        /// EndContentManipulation runs last.
        /// </summary>
        protected override void OnCancelOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.RollbackTransaction();
            this.ViewModel.EndContentManipulation();
        }
    }
}
