namespace Belrelio.Drawing
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Creates new element of specified type by mouse dragging.
    /// </summary>
    /// <typeparam name="T">Type of element to create.</typeparam>
    public class NewTool<T> : ManipulationTool where T : IDrawingElement, new()
    {
        private IInitializer initializer;

        private Vector2D startPoint;

        private Vector2D endPoint;

        private bool multiAdd;

        /// <summary>Initializes a new instance of the <see cref="NewTool{T}"/> class.</summary>
        /// <param name="container">Container.</param>
        /// <param name="initialization">Initialization action.</param>
        public NewTool(IContainer container, Tool nextTool = null, Action<T> initialization = null)
            : base(container)
        {
            NextTool = nextTool;
            Initialization = initialization;
        }

        /// <summary>
        /// Gets Next Tool.
        /// </summary>
        public Tool NextTool
        {
            get;
            private set;
        }

        /// <summary> Gets the new element. </summary>
        protected T NewElement
        {
            get;
            private set;
        }

        /// <summary> Gets a value indicating whether we are creating an element. </summary>
        protected bool Creating
        {
            get;
            private set;
        }

        /// <summary> Gets the initialization action for created element. </summary>
        protected Action<T> Initialization
        {
            get;
            private set;
        }

        /// <summary> Handles mouse down. </summary>
        /// <param name="data">Mouse data.</param>
        public override void MouseDown(MouseData data)
        {
            this.Creating = true;
            this.multiAdd = data.CtrlPressed;
            this.ChangeTracker.BeginTransaction();

            // A fresh element is created, then initialized, and is only then added to the root.
            // The whole sequence runs inside the transaction, so a rollback removes the element
            // again.
            this.NewElement = new T();
            this.initializer = Container.Resolve<IInitializer>(this.NewElement);
            this.initializer.InitProperties();

            if (this.Initialization != null)
            {
                this.Initialization(this.NewElement);
            }

            this.startPoint = data.Position;
            this.endPoint = data.Position;
            this.ViewSurface.View.GetRootElement().Elements.Add(this.NewElement);
            this.initializer.InitPosition(this.ViewSurface.View.ToModel(this.startPoint), this.ViewSurface.View.ToModel(this.endPoint));
            this.OnAfterCreate(data);
            // The operation opens after the add, so the drag's property changes are merged per
            // property into a single undo step.
            this.ChangeTracker.BeginOperation();
        }

        /// <summary>Handles mouse move event.</summary>
        /// <param name="data">Mouse data.</param>
        public override void MouseMove(MouseData data)
        {
            if (this.Creating)
            {
                this.endPoint = data.Position;
                // Only the model-space points are snapped. startPoint and endPoint stay in view
                // coordinates for the length check in MouseUp.
                Vector2D start = this.SnapService.SnapPoint(this.ViewSurface.View.ToModel(this.startPoint));
                Vector2D end = this.SnapService.SnapPoint(this.ViewSurface.View.ToModel(this.endPoint));

                this.initializer.InitPosition(start, end);
            }
        }

        /// <summary>Handles mouse up event.</summary>
        /// <param name="data">Mouse data.</param>
        public override void MouseUp(MouseData data)
        {
            if (this.Creating)
            {
                this.Creating = false;
                // The operation must be closed before the commit or the rollback, so that its
                // merged changes belong to this transaction.
                this.ChangeTracker.EndOperation();
                // The drag length is measured in view pixels. A drag of 10 or less, such as a
                // plain click, is rolled back and creates nothing.
                if ((this.endPoint - this.startPoint).Length > 10)
                {
                    this.OnBeforeCommit(data);
                    this.ChangeTracker.CommitTransaction();

                    this.SelectionService.Select(this.NewElement, SelectionMode.Replace);

                    // When Ctrl was held at mouse down, the tool stays active so that more
                    // elements can be drawn.
                    if (this.NextTool != null && !this.multiAdd)
                    {
                        this.Container.Resolve<IViewService>().Tool = this.NextTool;
                    }
                }
                else
                {
                    this.ChangeTracker.RollbackTransaction();
                }
            }
        }

        /// <summary>Switches to the next tool when escape is pressed.</summary>
        /// <param name="data">Keyboard data.</param>
        public override void KeyDown(KeyboardData data)
        {
            if (data.Key == Key.Escape && this.NextTool != null)
            {
                this.Container.Resolve<IViewService>().Tool = this.NextTool;
            }
            else
            {
                base.KeyDown(data);
            }
        }

        /// <summary>Switches the tool on.</summary>
        public override void SwitchOn()
        {
            base.SwitchOn();
            this.ViewSurface.SetCursor(CursorStyles.DrawNew, this);
        }

        /// <summary>Performs some additional operation after element's creation.</summary>
        /// <param name="data">Mouse data.</param>
        protected virtual void OnAfterCreate(MouseData data)
        {
        }

        /// <summary>Performs some additional operation before transaction committing and new element selecting.</summary>
        /// <param name="data">Mouse data.</param>
        protected virtual void OnBeforeCommit(MouseData data)
        {
        }
    }
}
