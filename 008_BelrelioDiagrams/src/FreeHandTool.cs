using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents freehand tool.
    /// </summary>
    public class FreeHandTool : ManipulationTool
    {
        private Action<FreeHand> initialization;
        private bool multiAdd = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeHandTool"/> class.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="nextTool">Tool to switch to after user creates element.</param>
        /// <param name="initialization">Initialization function for creating a new element.</param>
        public FreeHandTool(IContainer container, Tool nextTool = null, Action<FreeHand> initialization = null)
            : base(container)
        {
            NextTool = nextTool;
            this.initialization = initialization;
        }

        /// <summary>
        /// The 4-unit spacing is given in view units and converted to model units, so points keep
        /// the same on-screen spacing at any zoom level.
        /// </summary>
        private double MinimumPointDistance
        {
            get { return ViewModel.SizeToModel(4); }
        }

        /// <summary>
        /// Gets the tool to which we switch after we create the element.
        /// </summary>
        /// <value>The next tool.</value>
        public Tool NextTool { get; private set; }

        /// <summary>
        /// Gets the new element if it was created.
        /// </summary>
        /// <value>The new element.</value>
        protected FreeHand NewElement { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether we are creating.
        /// </summary>
        /// <value><c>true</c> if creating; otherwise, <c>false</c>.</value>
        protected bool Creating { get; private set; }

        /// <summary>
        /// Mouse down.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void MouseDown(MouseData data)
        {
            Creating = true;

            multiAdd = true;
            // The transaction is opened before the element is added, so adding and drawing the
            // element form one undoable change or are discarded together.
            ChangeTracker.BeginTransaction();

            NewElement = new FreeHand();
            NewElement.StyleName = "Normal";
            if (initialization != null)
                initialization(NewElement);
            NewElement.Points.Add(new FreeHandPoint() { Position = ViewModel.ToModel(data.Position) });
            ViewModel.GetRootElement().Elements.Add(NewElement);

            // This operation groups the point edits made while dragging and is closed in MouseUp
            // before the transaction is committed or rolled back.
            ChangeTracker.BeginOperation();
        }

        /// <summary>
        /// Mouse move.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void MouseMove(MouseData data)
        {
            if (Creating)
            {
                var pos = ViewModel.ToModel(data.Position);

                if (NewElement.Points.Count == 1)
                {
                    // The second point is added only once the pointer leaves the minimum distance.
                    // Until then the element has one point and is rolled back on mouse up.
                    if ((NewElement.Points[NewElement.Points.Count - 1].Position - pos).Length > MinimumPointDistance)
                        NewElement.Points.Add(new FreeHandPoint() { Position = pos });
                }
                else
                {
                    // New points are measured against the second-to-last point. Within the
                    // distance, the trailing point is replaced so it follows the pointer. Beyond
                    // it, a point is appended, so fixed points stay at least MinimumPointDistance
                    // apart.
                    var last = NewElement.Points[NewElement.Points.Count - 2].Position;
                    if ((pos - last).Length < MinimumPointDistance)
                        NewElement.Points[NewElement.Points.Count - 1] = new FreeHandPoint() { Position = pos };
                    else
                        NewElement.Points.Add(new FreeHandPoint() { Position = pos });
                }
            }
        }

        /// <summary>
        /// Handles the mouse up event.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void MouseUp(MouseData data)
        {
            if (Creating)
            {
                Creating = false;
                // The operation is ended before the transaction is resolved, closing them in the
                // reverse order they were opened.
                ChangeTracker.EndOperation();
                // A single point means the pointer never moved far enough, so the rollback removes
                // the element added in MouseDown.
                if (NewElement.Points.Count > 1)
                {
                    ChangeTracker.CommitTransaction();
                    SelectionService.Select(NewElement, SelectionMode.Additive);
                    if (NextTool != null && multiAdd == false)
                        ViewService.Tool = NextTool;
                }
                else
                {
                    ChangeTracker.RollbackTransaction();
                }
            }
        }

        /// <summary>
        /// Handles the keydown event.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void KeyDown(KeyboardData data)
        {
            if (data.Key == Key.Escape && NextTool != null)	// escape switches to the next tool
            {
                if (Creating)
                {
                    Creating = false;
                    ChangeTracker.EndOperation();
                    ChangeTracker.RollbackTransaction();
                }
                ViewService.Tool = NextTool;
            }
            else
                base.KeyDown(data);
        }
    }
}
