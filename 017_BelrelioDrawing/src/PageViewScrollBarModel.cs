/*
 * Maps one axis of a PageViewModel to a scroll bar. The range is the zoomed page plus two margins
 * minus the client size, and Value converts to and from the owner's Origin on that axis.
 */
using System;
using System.Linq;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Модель для отображения модела для прокрутки.
	/// </summary>
	internal class PageViewScrollBarModel : IScrollBarModel
	{
		public PageViewScrollBarModel(PageViewModel owner, Direction direction)
		{
			this.Owner = owner;
			this.Direction = direction;
		}

		public PageViewModel Owner { get; private set; }

		public Direction Direction { get; private set; }

		/// <summary>
		/// Gets a value indicating whether a scroll bar is enabled.
		/// </summary>
		public bool IsEnabled
		{
            get { return this.Owner.ZoomedPageSize[this.Direction] + this.Owner.Margin[this.Direction] * 2 > this.Owner.ClientSize[this.Direction]; }
		}

		public double ViewPort
		{
            get { return this.Owner.ClientSize[this.Direction]; }
		}

		public double Maximum
		{
            // The maximum is clamped to at least 1, so an overhang of 0.5 still gives 1.
            get { return Math.Max(1, this.Owner.ZoomedPageSize[this.Direction] + this.Owner.Margin[this.Direction] * 2 - this.Owner.ClientSize[this.Direction]); }
		}

		public double LargeChange
		{
			get { return this.IsEnabled ? this.Maximum / 10 : 1; }
		}

		public double SmallChange
		{
			get { return this.IsEnabled ? this.Maximum / 100 : 1; }
        }

        public double Value
        {
            get { return this.Owner.Margin[this.Direction] - this.Owner.Origin[this.Direction] - this.Owner.ZoomedPageBounds.Location[this.Direction]; }

            // The setter solves the getter for Origin on this axis and keeps the perpendicular
            // coordinate. Assigning a value therefore goes through Origin's setter and SetView,
            // which can coerce it.
            set { this.Owner.Origin = new Vector2D(Direction, this.Owner.Margin[this.Direction] - value - this.Owner.ZoomedPageBounds.Location[this.Direction], Owner.Origin[Vector2D.PerpendicularDirection(Direction)]); }
        }
	}
}
