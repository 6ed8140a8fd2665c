/*
 * Input source kinds: mouse, pen, touch, or none.
 */
namespace Belrelio.Drawing
{
    public enum MousePointerType
    {
        Mouse,
        Pen,
        Touch,
        None
    }
}
