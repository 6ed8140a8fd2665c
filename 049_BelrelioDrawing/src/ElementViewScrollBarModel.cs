/*
 * Scroll bar model for one axis of an ElementView. It maps Owner.Origin along Direction to a
 * scroll value and sizes the range from the zoomed page size plus a margin of 10.
 */
namespace Belrelio.Drawing
{
	internal class ElementViewScrollBarModel : IScrollBarModel
	{
		public ElementViewScrollBarModel(ElementView owner, Direction direction)
		{
			Owner = owner;
			Direction = direction;
		}

		public ElementView Owner { get; private set; }
		public Direction Direction { get; private set; }

		public bool IsEnabled
		{
			get
			{
				Vector2D size = Owner.ZoomedPageSize;
				return size[Direction] + 10 > Owner.ClientSize[Direction];
			}
		}

		public double ViewPort
		{
			get { return Owner.ClientSize[Direction]; }
		}

		public double Maximum
		{
			// The maximum never drops below 1: a page of 500 in a client of 800 gives max(1,
			// −290), which is 1.
			get { return System.Math.Max(1, Owner.ZoomedPageSize[Direction] + 10 - Owner.ClientSize[Direction]); }
		}

		public double LargeChange
		{
			get
			{
				if (!IsEnabled) return 1;
				return Maximum / 10;
			}
		}

		public double SmallChange
		{
			get
			{
				if (!IsEnabled) return 1;
				return Maximum / 100;
			}
		}

		public double Value
		{
			// Value and origin mirror each other around 5. An origin of −100 reads as 105, and
			// setting 105 writes back −100 while keeping the perpendicular coordinate.
			get { return 5 - Owner.Origin[Direction]; }
			set { Owner.Origin = new Vector2D(Direction, 5 - value, Owner.Origin[Vector2D.PerpendicularDirection(Direction)]); }
		}
	}
}
