/*
 * Element whose fill pattern can be read and set.
 */
namespace Belrelio.Drawing;

public interface ISupportFill
{
    FillPattern Fill { get; set; }
}
