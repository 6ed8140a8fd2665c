/*
 * Exposes one axis of a PageViewModel as a scroll bar model whose values are all computed from the
 * owner's zoomed page size, margin, client size and origin. Its Value setter scrolls by writing
 * the owner's Origin. The scroll range is the page plus a margin on each side, less the client
 * size.
 */
using System;

namespace Belrelio.Drawing
{
    internal class PageViewScrollBarModel : IScrollBarModel
    {
        public PageViewScrollBarModel(PageViewModel owner, Direction direction)
        {
            this.Owner = owner;
            this.Direction = direction;
        }

        public PageViewModel Owner
        {
            get;
            private set;
        }

        public Direction Direction
        {
            get;
            private set;
        }

        public bool IsEnabled
        {
            get
            {
                return this.Owner.ZoomedPageSize[this.Direction] + this.Owner.Margin[this.Direction] * 2 > this.Owner.ClientSize[this.Direction];
            }
        }

        public double ViewPort
        {
            get
            {
                return this.Owner.ClientSize[this.Direction];
            }
        }

        public double Maximum
        {
            get
            {
                // Never below 1: a zoomed page 1000 wide with client 800 and margin 780 gives 1000
                // + 1560 - 800 = 1760.
                return Math.Max(1, this.Owner.ZoomedPageSize[this.Direction] + this.Owner.Margin[this.Direction] * 2 - this.Owner.ClientSize[this.Direction]);
            }
        }

        public double LargeChange
        {
            get
            {
                // A disabled bar reports steps of 1; otherwise a large step is a tenth of Maximum
                // and a small step a hundredth.
                if(!this.IsEnabled)
                {
                    return 1;
                }
                return this.Maximum / 10;
            }
        }

        public double SmallChange
        {
            get
            {
                if(!this.IsEnabled)
                {
                    return 1;
                }
                return this.Maximum / 100;
            }
        }

        public double Value
        {
            get
            {
                // Measures scrolled distance between the coerced extremes. An origin at margin
                // minus page left gives 0, and an origin at client minus margin minus page right
                // gives 2 * margin + page size - client, which equals Maximum whenever that
                // exceeds 1.
                return this.Owner.Margin[this.Direction] - this.Owner.Origin[this.Direction] - this.Owner.ZoomedPageBounds.Location[this.Direction];
            }
            set
            {
                // Inverts the getter along Direction and keeps the perpendicular origin component;
                // assigning Origin runs SetView, which may coerce the result.
                this.Owner.Origin = new Vector2D(this.Direction, this.Owner.Margin[this.Direction] - value - this.Owner.ZoomedPageBounds.Location[this.Direction], this.Owner.Origin[Vector2D.PerpendicularDirection(this.Direction)]);
            }
        }
    }
}
