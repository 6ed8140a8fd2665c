/*
 * Settable corner radius for elements whose corners can be rounded.
 */
namespace Belrelio.Drawing
{
    public interface ISupportCornerRounding
    {
        double CornerRadius { get; set; }
    }
}
