/*
 * Exposes the collection of gradient stops that a fill holds.
 */
namespace Belrelio.Drawing
{
    public interface IGradientFillStopFill
    {
        GradientFillStopCollection Stops { get; }
    }
}
