/*
 * Settable line caps for the start and the end of an element.
 */
namespace Belrelio.Drawing
{
    public interface ISupportCaps
    {
        LineCap StartCap { get; set; }
        LineCap EndCap { get; set; }
    }
}
