/*
 * Settable thickness, as a double, for elements that support it.
 */
namespace Belrelio.Drawing
{
    public interface ISupportThickness
    {
        double Thickness { get; set; }
    }
}
