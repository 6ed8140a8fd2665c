/*
 * Direction an arc is swept in; CounterClockwise aliases the Counterclockwise value.
 */
namespace Belrelio.Drawing;

public enum DrawingSweepDirection
{
    Counterclockwise,
    Clockwise,
    CounterClockwise = Counterclockwise
}
