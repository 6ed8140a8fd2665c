/*
 * A user-placed route point: a position plus its horizontal or vertical orientation.
 */
namespace Belrelio.Drawing.Connections
{
    public interface ICustomRoutePoint
    {
        Vector2D Point { get; set; }
        CustomRoutePointOrientation Orientation { get; set; }
    }
}
