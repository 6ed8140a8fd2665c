using System;

namespace Belrelio.Animations
{
    /// <summary>
    /// The time ruler above the timeline view; the view redraws it on Invalidate.
    /// </summary>
    public class TimelineViewRulerModel
    {
        public TimelineViewRulerModel(TimelineDrawingViewModel owner)
        {
            Owner = owner;
        }

        public TimelineDrawingViewModel Owner { get; }

        public event EventHandler Invalidate;

        public void RaiseInvalidate()
        {
            Invalidate?.Invoke(this, EventArgs.Empty);
        }
    }
}
