/*
 * Settable TextPlacement choice for where an element's text goes.
 */
namespace Belrelio.Drawing
{
    public interface ISupportTextPlacement
    {
        TextPlacement TextPlacement { get; set; }
    }
}
