using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Drags the selected key frames along the time axis. Times are snapped by the animation
    /// service and never go below zero.
    /// </summary>
    public class TimelineMoveSelectionOperation : OperationHandle
    {
        private readonly bool createCopy;
        private readonly SelectAction toSelectAction;
        private readonly IList<KeyFrame> toSelect;
        private readonly Dictionary<KeyFrame, int> startTimes = new Dictionary<KeyFrame, int>();
        private int startTime;

        public TimelineMoveSelectionOperation(IContainer container, bool createCopy, SelectAction toSelectAction, IList<KeyFrame> toSelect)
            : base(container)
        {
            this.createCopy = createCopy;
            this.toSelectAction = toSelectAction;
            this.toSelect = toSelect;
        }

        public TimelineDrawingViewModel ViewModel => base.ViewModel as TimelineDrawingViewModel;

        protected override void OnStartOperation(MouseData data)
        {
            // The pressed key frames join the selection before the drag, as a click would do.
            if (toSelectAction == SelectAction.Select)
                SelectionService.SelectMany(toSelect, SelectionMode.Replace);
            else if (toSelectAction == SelectAction.SelectByXor)
                SelectionService.SelectMany(toSelect, SelectionMode.Add);

            ChangeTracker.BeginTransaction();
            if (createCopy && ClipboardService.CanCopy())
                ClipboardService.Duplicate(0);
            ViewModel.StartContentManipulation(null);
            ChangeTracker.BeginOperation();

            startTime = ViewModel.AnimationService.Snap(ViewModel.GetXTime(StartPoint.X));
            foreach (var keyFrame in SelectionService.Selection.OfType<KeyFrame>())
                startTimes[keyFrame] = keyFrame.Time;
        }

        protected override void OnProceedOperation(MouseData data)
        {
            int delta = ViewModel.AnimationService.Snap(ViewModel.GetXTime(data.Position.X)) - startTime;
            foreach (var pair in startTimes)
                pair.Key.Time = Math.Max(0, pair.Value + delta);
        }

        protected override void OnEndOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            // Key frames may meet at one time during the drag; the timeline is put right on commit.
            ViewModel.Timeline.EnsureTimelineIsCorrect();
            ChangeTracker.CommitTransaction();
            ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
