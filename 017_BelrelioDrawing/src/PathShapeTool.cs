/*
 * Path-editing tool. For each mouse gesture it picks an operation: erasing with an eraser, adding
 * points while a new shape is being created, and lasso selection otherwise. While switched on, it
 * keeps PathShapeService's point selection consistent by validating it on every selection change
 * and every tracked state change. SwitchOn and SwitchOff add and remove these handlers as a pair.
 * The keyboard finishes a new shape, deletes points and nudges them.
 */
using System;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Provides specific mouse processing for control point operations.
    /// </summary>
    public class PathShapeTool : BasicTool
    {
        /// <summary>
        /// The adorner is created once per tool instance and returned by AdornerGroup for every
        /// operation.
        /// </summary>
        public PathShapeTool(IContainer container) : base(container)
        {
            PathShapeService = container.Resolve<PathShapeService>();
            SelectionService = container.Resolve<SelectionService>();
            ChangeTracker = container.Resolve<ChangeTracker>();
            adorner = new PathShapeAdorner(Container);
        }

        public PathShapeService PathShapeService { get; private set; }

        public SelectionService SelectionService { get; private set; }

        public ChangeTracker ChangeTracker { get; private set; }

        private PathShapeAdorner adorner;

        /// <summary>
        /// The eraser takes priority over creation mode, so erasing works while a new shape is
        /// being built.
        /// </summary>
        protected override Handle GetOperationHandle(MouseData data)
        {
            if (data.IsEraser)
            {
                return new ErasePathPointOperation(Container);
            }
            if (PathShapeService.CreateNewShapeMode)
            {
                return new CreatePathPointOperation(Container);
            }
            return new SelectPathPointLassoOperation(Container);
        }

        protected override Adorner AdornerGroup
        {
            get
            {
                return adorner;
            }
        }

        /// <summary>
        /// On activation, stale points are dropped and any pending NewShape is forgotten. If a path
        /// shape is already selected, the tool starts in editing mode. Otherwise the selection is
        /// cleared and the tool starts in creation mode.
        /// </summary>
        public override void SwitchOn()
        {
            base.SwitchOn();
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;
            PathShapeService.ValidateSelectedPoints();
            PathShapeService.NewShape = null;
            bool hasShape = false;
            foreach (var el in SelectionService.Selection)
            {
                if (el is IPathShape)
                {
                    hasShape = true;
                    break;
                }
            }
            if (hasShape)
            {
                PathShapeService.CreateNewShapeMode = false;
            }
            else
            {
                SelectionService.Clear();
                PathShapeService.CreateNewShapeMode = true;
            }
        }

        /// <summary>
        /// Tracked changes can remove points, figures or shapes, so selected points are checked
        /// again to drop those no longer attached to a selected shape.
        /// </summary>
        private void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            PathShapeService.ValidateSelectedPoints();
        }

        /// <summary>
        /// Unsubscribes exactly the two handlers that SwitchOn attached; a switched-off tool would
        /// otherwise keep reacting to events.
        /// </summary>
        public override void SwitchOff()
        {
            SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            ChangeTracker.StateChanged -= ChangeTracker_StateChanged;
            PathShapeService.NewShape = null;
            base.SwitchOff();
        }

        /// <summary>
        /// A NewShape that is no longer selected stops being the shape under construction.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            if (!SelectionService.Selection.Contains(PathShapeService.NewShape))
            {
                PathShapeService.NewShape = null;
            }
            PathShapeService.ValidateSelectedPoints();
        }

        /// <summary>
        /// Steps are 10 by default, 1 with Shift and 20 with Ctrl; Shift wins when both are
        /// pressed. Up is negative y. Example: Ctrl+Left gives (−20, 0). Keys other than arrows
        /// give (0, 0).
        /// </summary>
        private static Vector2D GetMoveStep(KeyboardData data)
        {
            var s = 10;
            if (data.ShiftPressed)
            {
                s = 1;
            }
            else if (data.CtrlPressed)
            {
                s = 20;
            }

            double rx = 0;
            double ry = 0;
            switch (data.Key)
            {
                case Key.Up:
                    {
                        ry = -s;
                        break;
                    }
                case Key.Down:
                    {
                        ry = s;
                        break;
                    }
                case Key.Left:
                    {
                        rx = -s;
                        break;
                    }
                case Key.Right:
                    {
                        rx = s;
                        break;
                    }
            }
            return new Vector2D(rx, ry);
        }

        /// <summary>
        /// Enter and Escape both only end shape creation. Keys not listed here are not marked
        /// handled.
        /// </summary>
        public override void KeyDown(KeyboardData data)
        {
            switch (data.Key)
            {
                case Key.Enter:
                case Key.Escape:
                    {
                        PathShapeService.DoneNewShape();
                        data.Handled = true;
                        break;
                    }
                case Key.Delete:
                    {
                        PathShapeService.DeletePoints();
                        data.Handled = true;
                        break;
                    }
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    {
                        // The step goes to MovePoints, which adds it in external model
                        // coordinates, without scaling for zoom.
                        PathShapeService.MovePoints(GetMoveStep(data));
                        data.Handled = true;
                        break;
                    }
            }
        }
    }
}
