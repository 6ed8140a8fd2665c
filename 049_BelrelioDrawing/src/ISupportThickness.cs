/*
 * Element with a settable thickness value.
 */
namespace Belrelio.Drawing;

public interface ISupportThickness
{
    double Thickness { get; set; }
}
