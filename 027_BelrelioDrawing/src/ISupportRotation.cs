/*
 * Settable rotation, as a double, for elements that support it.
 */
namespace Belrelio.Drawing
{
    public interface ISupportRotation
    {
        double Rotation { get; set; }
    }
}
