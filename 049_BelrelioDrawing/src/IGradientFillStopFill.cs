/*
 * A fill that exposes its gradient stops as a collection.
 */
namespace Belrelio.Drawing;

public interface IGradientFillStopFill
{
    GradientFillStopCollection Stops { get; }
}
