/*
 * Holds a route's point collection as an immutable object: sealing it also seals the points, and
 * cloning copies them into a new route.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.CustomRoute")]
	public class CustomRoute : Immutable
	{
		/// <summary>
		/// Public named constructor
		/// </summary>
		public CustomRoute()
		{
		}

		/// <summary>
		/// Points of the route.
		/// </summary>
		[StoredProperty]
		public CustomRoutePointCollection Points
		{
			get
			{
				return points;
			}
		}

		protected override void SealInternal()
		{
			base.SealInternal();
			Points.Seal();
		}

		/// <summary>
		/// The clone gets its own collection, which CloneTo fills from this one.
		/// </summary>
		public override Immutable Clone()
		{
			var result = new CustomRoute ();
			Points.CloneTo(result.Points);
			return result;
		}

		CustomRoutePointCollection points = new CustomRoutePointCollection();
	}
}
