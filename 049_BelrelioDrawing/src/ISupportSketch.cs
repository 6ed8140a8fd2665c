/*
 * Element with a settable sketch flag.
 */
namespace Belrelio.Drawing;

public interface ISupportSketch
{
    bool IsSketch { get; set; }
}
