/*
 * Settable IsSketch flag for elements that support a sketch mode.
 */
namespace Belrelio.Drawing
{
    public interface ISupportSketch
    {
        bool IsSketch { get; set; }
    }
}
