/*
 * Settable text background fill, the kind DrawText takes as textBackground.
 */
namespace Belrelio.Drawing
{
    public interface ISupportTextBackground
    {
        FillPattern TextBackground { get; set; }
    }
}
