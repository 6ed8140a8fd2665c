/*
 * Settable fill pattern for elements that support a fill.
 */
namespace Belrelio.Drawing
{
    public interface ISupportFill
    {
        FillPattern Fill { get; set; }
    }
}
