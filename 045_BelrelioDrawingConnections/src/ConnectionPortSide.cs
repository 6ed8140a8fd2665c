/*
 * The four sides of an element, Left, Top, Right and Bottom, where a port can sit.
 */
namespace Belrelio.Drawing.Connections
{
    public enum ConnectionPortSide
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
