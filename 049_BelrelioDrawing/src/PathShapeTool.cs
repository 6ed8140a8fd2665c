/*
 * Tool for creating and editing path shape points, switching between a create mode and an edit
 * mode held in the shared PathShapeService. Pointer presses become point erasing, point creation
 * or lasso point selection, depending on the pointer and that mode. Keys finish the new shape,
 * delete points or nudge them. While the tool is switched on, it listens to selection and
 * change-tracker events so that the service's selected points and pending new shape follow the
 * document; SwitchOff removes those handlers again.
 */
using System;
using Belrelio;

namespace Belrelio.Drawing
{
    public class PathShapeTool : BasicTool
    {
        private PathShapeAdorner adorner;

        public PathShapeTool(IContainer container)
            : base(container)
        {
            PathShapeService = container.Resolve<PathShapeService>();
            SelectionService = container.Resolve<SelectionService>();
            ChangeTracker = container.Resolve<ChangeTracker>();
            adorner = new PathShapeAdorner(Container);
        }

        #region CreateShapeTool Implementation

        public PathShapeService PathShapeService { get; }

        public SelectionService SelectionService { get; }

        public ChangeTracker ChangeTracker { get; }

        #endregion CreateShapeTool Implementation

        /// <summary>
        /// Eraser pointers take priority over the mode; otherwise CreateNewShapeMode decides
        /// between adding points and lasso-selecting existing ones.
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

        public override void SwitchOn()
        {
            base.SwitchOn();
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;

            // Points are revalidated and any pending new shape is dropped before the mode is
            // chosen, so state left from an earlier activation is not reused.
            PathShapeService.ValidateSelectedPoints();
            PathShapeService.NewShape = null;

            // If any selected item is a path shape, the tool edits it. Otherwise the selection is
            // cleared and the tool starts in create mode.
            bool paths = false;
            foreach (var item in SelectionService.Selection)
            {
                if (item is IPathShape)
                {
                    paths = true;
                    break;
                }
            }

            if (paths)
            {
                PathShapeService.CreateNewShapeMode = false;
            }
            else
            {
                SelectionService.Clear();
                PathShapeService.CreateNewShapeMode = true;
            }
        }

        private void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            PathShapeService.ValidateSelectedPoints();
        }

        public override void SwitchOff()
        {
            SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            ChangeTracker.StateChanged -= ChangeTracker_StateChanged;
            PathShapeService.NewShape = null;
            base.SwitchOff();
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            // The pending new shape is forgotten once it leaves the selection; selected points are
            // then revalidated against the new selection.
            if (!SelectionService.Selection.Contains(PathShapeService.NewShape))
            {
                PathShapeService.NewShape = null;
            }
            PathShapeService.ValidateSelectedPoints();
        }

        /// <summary>
        /// Step is 10 by default, 1 with Shift and 20 with Ctrl, and Shift wins when both are held.
        /// Ctrl+Left gives (-20, 0); keys other than arrows give a zero vector.
        /// </summary>
        private static Vector2D GetMoveStep(KeyboardData data)
        {
            int step = 10;
            if (data.ShiftPressed)
            {
                step = 1;
            }
            else if (data.CtrlPressed)
            {
                step = 20;
            }

            double dx = 0;
            double dy = 0;

            switch (data.Key)
            {
                case Key.Up:
                    dy = -step;
                    break;

                case Key.Down:
                    dy = +step;
                    break;

                case Key.Left:
                    dx = -step;
                    break;

                case Key.Right:
                    dx = +step;
                    break;
            }

            return new Vector2D(dx, dy);
        }

        public override void KeyDown(KeyboardData data)
        {
            switch (data.Key)
            {
                // Both Enter and Escape finish the shape being created. Keys not listed are left
                // unhandled.
                case Key.Enter:
                case Key.Escape:
                    PathShapeService.DoneNewShape();
                    data.Handled = true;
                    break;

                case Key.Delete:
                    PathShapeService.DeletePoints();
                    data.Handled = true;
                    break;

                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    PathShapeService.MovePoints(GetMoveStep(data));
                    data.Handled = true;
                    break;
            }
        }
    }
}
