/*
 * Settable horizontal text alignment for elements that show text.
 */
namespace Belrelio.Drawing
{
    public interface ISupportTextAlign
    {
        TextAlign TextAlignment { get; set; }
    }
}
