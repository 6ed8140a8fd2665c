/*
 * Breaks text either as a whole or into letters.
 */
namespace Belrelio.Animations
{
    public enum TextBreakMode
    {
        Whole = 0,
        Letters = 1,
    }
}
