/*
 * Stretches or compresses the times of the selected keyframes while one handle is dragged, keeping
 * the opposite end of the selection fixed. The start step snapshots the keyframes, their range and
 * each start time, then opens a transaction and an operation. Each move recomputes every time from
 * those snapshots, so moves never accumulate. Ending validates the timeline before committing, and
 * cancelling rolls everything back.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class TimelineChangeTempoOperation : OperationHandle
    {
        private bool atStart;
        private readonly double controlPointOffset;
        private IList<KeyFrame> keyFrames;
        private int minTime;
        private int maxTime;
        private Dictionary<KeyFrame, int> startTimes = new Dictionary<KeyFrame, int>();

        public TimelineChangeTempoOperation(IContainer container, bool atStart, double controlPointOffset)
           : base(container)
        {
            this.atStart = atStart;
            // The adorner sits offset before the first keyframe on the start side, so the sign is
            // flipped there; subtracting it from the pointer x recovers the keyframe's own x on
            // either side.
            this.controlPointOffset = atStart ? -controlPointOffset : controlPointOffset;
        }

        public TimelineDrawingViewModel ViewModel => base.ViewModel as TimelineDrawingViewModel;

        protected override void OnStartOperation(MouseData data)
        {
            this.keyFrames = this.SelectionService.Selection.OfType<KeyFrame>().ToList();

            this.minTime = this.keyFrames.Min(k=>k.Time);
            this.maxTime = this.keyFrames.Max(k => k.Time);

            foreach (var keyframe in this.keyFrames)
            {
                this.startTimes.Add(keyframe, keyframe.Time);
            }

            this.ChangeTracker.BeginTransaction();
            
            this.ViewModel.StartContentManipulation(null);
            this.ChangeTracker.BeginOperation();
        }

        protected override void OnProceedOperation(MouseData data)
        {
            int time = this.ViewModel.AnimationService.Snap(this.ViewModel.GetXTime(data.Position.X - this.controlPointOffset));

            if (this.atStart)
            {
                var divisor = (double) (this.maxTime - time);

                // The factor is the new span over the old; dragging to or past the fixed end, or a
                // selection at a single time, collapses every keyframe onto maxTime. Example: min
                // 100, max 300 and pointer at 200 give 0.5, so 100 becomes 200 and 200 becomes
                // 250.
                if (divisor <= 0.0 || this.maxTime == this.minTime)
                    divisor = 0.0;
                else
                    divisor /= (this.maxTime - this.minTime);

                foreach (var keyframe in this.keyFrames)
                {
                    var startTime = this.startTimes[keyframe];
                    // Math.Round here rounds halves to even.
                    keyframe.Time = this.maxTime - (int)(System.Math.Round((this.maxTime - startTime) * divisor ));
                }
            }
            else
            {
                var divisor = (double)(time - this.minTime);

                // Mirror of the start side with minTime fixed: dragging to 500 with min 100 and
                // max 300 gives factor 2, so 300 becomes 500 and 200 becomes 300.
                if (divisor <= 0.0 || this.maxTime == this.minTime)
                    divisor = 0.0;
                else
                    divisor /= (this.maxTime - this.minTime);

                foreach (var keyframe in this.keyFrames)
                {
                    var startTime = this.startTimes[keyframe];
                    keyframe.Time = this.minTime + (int)(System.Math.Round((startTime - this.minTime) * divisor));
                }
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            // The timeline is corrected inside the transaction so the validator's changes are
            // committed together with the new times.
            TimelineValidator.EnsureTimelineIsCorrect(this.ViewModel.Timeline);
            this.ChangeTracker.CommitTransaction();
            this.ViewModel.EndContentManipulation();
        }

        protected override void OnCancelOperation(MouseData data)
        {
            this.ChangeTracker.EndOperation();
            this.ChangeTracker.RollbackTransaction();
            this.ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
           
        }
    }
}
