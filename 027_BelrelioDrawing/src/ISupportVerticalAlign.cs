/*
 * Settable vertical text alignment: top, middle or bottom.
 */
namespace Belrelio.Drawing
{
    public interface ISupportVerticalAlign
    {
        VAlign VerticalAlignment { get; set; }
    }
}
