/*
 * Orders a sequence forwards, backwards or randomly, with values 0 to 2.
 */
namespace Belrelio.Animations
{
    public enum SequenceOrder
    {
        Forwards = 0,
        Backwards = 1,
        Random = 2,
    }
}
