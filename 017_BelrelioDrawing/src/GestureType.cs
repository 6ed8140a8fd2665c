/*
 * Lists the two gesture kinds a value can take: pan or zoom.
 */
namespace Belrelio.Drawing
{
    public enum GestureType
    {
        Pan,
        Zoom
    }
}
