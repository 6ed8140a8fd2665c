/*
 * Element with a settable opacity value.
 */
namespace Belrelio.Drawing;

public interface ISupportOpacity
{
    double Opacity { get; set; }
}
