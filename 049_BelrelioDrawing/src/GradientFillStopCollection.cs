/*
 * Sealable collection type for the ordered colour stops of a gradient fill.
 */
namespace Belrelio.Drawing
{
    public class GradientFillStopCollection : SealableCollection<GradientFillStop>
    {
    }
}
