/*
 * Element with a settable placement for its text.
 */
namespace Belrelio.Drawing;

public interface ISupportTextPlacement
{
    TextPlacement TextPlacement { get; set; }
}
