using System;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Scroll bar for one axis of the timeline view. The origin runs from zero down to
    /// (client - page), so the value is the origin negated.
    /// </summary>
    internal class TimelineViewScrollBarModel : IScrollBarModel
    {
        public TimelineViewScrollBarModel(TimelineDrawingViewModel owner, Direction direction)
        {
            Owner = owner;
            Direction = direction;
        }

        public TimelineDrawingViewModel Owner { get; }

        public Direction Direction { get; }

        public bool IsEnabled
        {
            get { return Owner.ZoomedTimelineSize[Direction] > Owner.ClientSize[Direction]; }
        }

        public double ViewPort
        {
            get { return Owner.ClientSize[Direction]; }
        }

        public double Maximum
        {
            get { return Math.Max(1, Owner.ZoomedTimelineSize[Direction] - Owner.ClientSize[Direction]); }
        }

        public double LargeChange
        {
            get { return IsEnabled ? Maximum / 10 : 1; }
        }

        public double SmallChange
        {
            get { return IsEnabled ? Maximum / 100 : 1; }
        }

        public double Value
        {
            get { return -Owner.Origin[Direction]; }
            set { Owner.Origin = new Vector2D(Direction, -value, Owner.Origin[Vector2D.PerpendicularDirection(Direction)]); }
        }
    }
}
