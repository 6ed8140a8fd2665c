/*
 * Declares an ImmutableCollection of CustomRoutePoint values that adds no members of its own.
 */
namespace Belrelio.Diagrams
{
	public class CustomRoutePointCollection: ImmutableCollection<CustomRoutePoint>
	{
	}
}
