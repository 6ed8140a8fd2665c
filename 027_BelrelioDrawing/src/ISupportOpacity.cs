/*
 * Settable opacity, as a double, for elements that support it.
 */
namespace Belrelio.Drawing
{
    public interface ISupportOpacity
    {
        double Opacity { get; set; }
    }
}
