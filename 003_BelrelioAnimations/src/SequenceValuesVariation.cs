/*
 * Chooses whether sequence values stay constant, change linearly or are randomized.
 */
namespace Belrelio.Animations
{
    public enum SequenceValuesVariation
    {
        Constant = 0,
        Linear = 1,
        Randomize = 2,
    }
}
