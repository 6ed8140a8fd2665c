/*
 * Route point orientation. None, X and Y are aliases for Undefined, Horizontal and Vertical.
 */
namespace Belrelio.Drawing.Connections
{
    public enum CustomRoutePointOrientation
    {
        Undefined,
        Horizontal,
        Vertical,
        None = Undefined,
        X = Horizontal,
        Y = Vertical
    }
}
