/*
 * Element with a settable rotation value.
 */
namespace Belrelio.Drawing;

public interface ISupportRotation
{
    double Rotation { get; set; }
}
