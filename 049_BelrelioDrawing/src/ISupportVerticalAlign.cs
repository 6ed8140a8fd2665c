/*
 * Element with a settable vertical alignment.
 */
namespace Belrelio.Drawing;

public interface ISupportVerticalAlign
{
    VAlign VerticalAlignment { get; set; }
}
