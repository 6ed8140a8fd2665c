/*
 * Edits timeline keyframes with the mouse and keyboard. On mouse down, GetOperationHandle finds
 * the keyframes under the pointer and picks a selection action from the modifier keys and the
 * current selection. It then returns a pan, lasso or move operation. The frames and the action are
 * kept in fields so that OnEndOperation can apply the selection when the pointer was released
 * without moving. Arrow keys shift the times of the selected keyframes inside a change-tracker
 * transaction. Delete goes through the clipboard service, and two tempo adorners appear when the
 * selected keyframes sit at more than one time.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations
{
    public class TimelineEditTool : BasicTool
    {
        public TimelineEditTool(IContainer container) : base(container)
        {
            SelectionService = container.Resolve<SelectionService>();
            ClipboardService = container.Resolve<ClipboardService>();
            ChangeTracker = container.Resolve<ChangeTracker>();
        }

        public SelectionService SelectionService { get; private set; }

        public ClipboardService ClipboardService { get; private set; }

        public ChangeTracker ChangeTracker { get; private set; }

        /// <summary>
        /// The as cast yields null when the base view model is another type, and the members below
        /// use the result without checking it.
        /// </summary>
        public TimelineDrawingViewModel ViewModel { get { return base.ViewModel as TimelineDrawingViewModel; } }

        private bool selectMany = false;

        public bool SelectMany
        {
            get { return selectMany; }
            set
            {
                if (selectMany != value)
                {
                    selectMany = value;
                    RaisePropertyChanged(nameof(SelectMany));
                }
            }
        }

        private bool selectByLasso = false;

        public bool SelectByLasso
        {
            get { return selectByLasso; }
            set
            {
                if (selectByLasso != value)
                {
                    selectByLasso = value;
                    RaisePropertyChanged(nameof(SelectByLasso));
                }
            }
        }

        protected override Handle GetOperationHandle(MouseData data)
        {
            // The hit list and action are worked out before the pan check, so OnEndOperation
            // always sees values from the current press.
            toSelect = ViewModel.FindKeyFrames(data.Position).ToList();
            if (data.ShiftPressed || SelectMany)
            {
                // OnEndOperation applies this action with SelectionMode.Add.
                toSelectAction = SelectAction.SelectByXor;
            }
            else if (!ContainsInSelectionAll(toSelect))
            {
                // ContainsInSelectionAll is true for an empty list, so a press on empty space
                // falls through to AlreadySelected; OnEndOperation clears the selection in that
                // case anyway.
                toSelectAction = SelectAction.Select;
            }
            else
            {
                toSelectAction = SelectAction.AlreadySelected;
            }
            // Holding space makes the press a pan, whatever lies under the pointer.
            if (IsSpacePressed())
            {
                return new PanOperation(Container);
            }
            if (data.AltPressed || SelectByLasso || toSelect == null || toSelect.Count == 0)
            {
                return new TimelineSelectLassoOperation(Container, SelectMany, false);
            }
            // The move operation receives the Ctrl state, the action and the hit frames.
            return new TimelineMoveSelectionOperation(Container, data.CtrlPressed, toSelectAction, toSelect);
        }

        protected override void OnRightClick(MouseData data)
        {
            var keyFrames = ViewModel.FindKeyFrames(data.Position).ToList();
            if (keyFrames.Count > 0)
            {
                // If any hit frame is already selected, the existing selection is kept, so a
                // multi-selection survives a right-click on one of its members.
                if (!ContainsInSelectionAny(keyFrames))
                {
                    SelectionService.SelectMany(keyFrames, SelectionMode.Replace);
                }
            }
            else
            {
                SelectionService.Clear();
            }
        }

        #region for select

        private IList<KeyFrame> toSelect;

        private SelectAction toSelectAction;

        #endregion for select

        private bool holdingExecuted = false;

        private bool showHolding = false;

        protected override void OnEndOperation(MouseData data)
        {
            // The selection change applies only to a plain click: the handle did not move and is
            // not an adorner.
            if (!Handle.IsMoved && !(Handle is Adorner) && !showHolding)
            {
                if ((toSelect == null || toSelect.Count == 0))
                {
                    SelectionService.Clear();
                }
                else
                {
                    switch (toSelectAction)
                    {
                        case SelectAction.Select:
                            SelectionService.SelectMany(toSelect, SelectionMode.Replace);
                            break;
                        case SelectAction.SelectByXor:
                            SelectionService.SelectMany(toSelect, SelectionMode.Add);
                            break;
                        case SelectAction.AlreadySelected:
                            // The hook is empty here and is left for subclasses.
                            DefaultAction(data);
                            break;
                    }
                }
            }
        }

        public override void KeyDown(KeyboardData data)
        {
            // The time step is 100, 500 with Shift, or 1000 with Ctrl, and Shift wins when both
            // keys are held; for example, Ctrl+Right adds 1000 to each selected frame.
            int mod = 100;
            if (data.ShiftPressed)
            {
                mod = 500;
            }
            else if (data.CtrlPressed)
            {
                mod = 1000;
            }
            int toMove = 0;
            switch (data.Key)
            {
                case Key.Left:
                    toMove = -mod;
                    data.Handled = true;
                    break;

                case Key.Right:
                    toMove = mod;
                    data.Handled = true;
                    break;

                case Key.Esc:
                    SelectParent();
                    data.Handled = true;
                    break;

                case Key.Delete:
                    Delete();
                    data.Handled = true;
                    break;
            }
            // Esc and Delete leave toMove at 0, so only the arrow keys move frames, and only when
            // something is selected.
            if (toMove != 0 && !SelectionService.IsEmpty)
            {
                MoveSelection(toMove);
            }
        }

        private void SelectParent()
        {
        }

        private void MoveSelection(int delta)
        {
            ChangeTracker.BeginTransaction();
            // ToList snapshots the selected keyframes before their times change.
            foreach (var keyframe in SelectionService.Selection.OfType<KeyFrame>().ToList())
            {
                keyframe.Time += delta;
            }
            // The validator runs before the commit, so its corrections belong to the same
            // transaction as the move.
            TimelineValidator.EnsureTimelineIsCorrect(ViewModel.Timeline);
            ChangeTracker.CommitTransaction();
        }

        private void Delete()
        {
            if (ClipboardService.CanDelete())
            {
                ClipboardService.Delete();
            }
        }

        #region IDrawingController

        private AdornerGroup adorner = null;

        protected override Adorner AdornerGroup
        {
            get
            {
                // The group is built on first use and reused. It is returned only for a non-empty
                // keyframe selection that spans at least two distinct times.
                if (!SelectionService.IsEmpty &&
                    SelectionService.IsAssignable(typeof(KeyFrame)) &&
                    HasDifferentTimes())
                {
                    if (adorner == null)
                    {
                        adorner = new AdornerGroup(Container);
                        // Add adorners.
                        adorner.Adorners.Add(new TimelineChangeTempoAdorner(Container, true));
                        adorner.Adorners.Add(new TimelineChangeTempoAdorner(Container, false));
                    }
                    return adorner;
                }
                return null;
            }
        }

        private bool HasDifferentTimes()
        {
            bool isFirst = true;
            int time = 0;
            // Each frame is compared with the first one's time; times 200, 200, 300 return true at
            // the third frame, while a single frame or all-equal times return false.
            foreach (var el in SelectionService.Selection.OfType<KeyFrame>())
            {
                if (isFirst)
                {
                    isFirst = false;
                    time = el.Time;
                }
                else
                {
                    if (time != el.Time)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool ContainsInSelectionAny(IEnumerable<KeyFrame> keyFrames)
        {
            // Any is false for an empty list, so OnRightClick checks the count before calling
            // this.
            return keyFrames.Any(el => SelectionService.Selection.Contains(el));
        }

        private bool ContainsInSelectionAll(IEnumerable<KeyFrame> keyFrames)
        {
            return keyFrames.All(el => SelectionService.Selection.Contains(el));
        }

        virtual protected void DefaultAction(MouseData data)
        {
        }

        #endregion IDrawingController
    }
}
