/*
 * Element whose corners are rounded by a settable radius.
 */
namespace Belrelio.Drawing;

public interface ISupportCornerRounding
{
    double CornerRadius { get; set; }
}
