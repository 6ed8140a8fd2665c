/*
 * Holds a route point position and its orientation as an Immutable value: both setters call
 * CheckIsNotSealed before writing, and Clone copies the two values into a new instance through
 * those setters.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.CustomRoutePoint")]
	public class CustomRoutePoint : Immutable, ICustomRoutePoint
	{
		private Vector2D point;
		private CustomRoutePointOrientation orientation;

		[StoredProperty]
		public Vector2D Point
		{
			get { return point; }
			set
			{
				CheckIsNotSealed();
				point = value;
			}
		}

		[StoredProperty]
		public CustomRoutePointOrientation Orientation
		{
			get { return orientation; }
			set
			{
				CheckIsNotSealed();
				orientation = value;
			}
		}

		public override Immutable Clone()
		{
			return new CustomRoutePoint { Point = Point, Orientation = Orientation };
		}
	}
}
