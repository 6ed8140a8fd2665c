/*
 * Converts an Avalonia pointer event into MouseData. It records the position relative to the given
 * control and the Shift, Alt and Control flags, and always reports the mouse pointer type. Wheel
 * events supply their deltas multiplied by ten; every other event gets zero scroll.
 */
using Avalonia.Controls;
using Avalonia.Input;

namespace Belrelio.Drawing
{
    public static class InputHelper
    {
        public static MouseData GetMouseData(Avalonia.Input.PointerEventArgs e, Control element)
        {
            double scrollY = 0;
            double scrollX = 0;
            if (e is Avalonia.Input.PointerWheelEventArgs wArgs)
            {
                // A wheel delta of 1 becomes 10; scrollY is passed before scrollX in the
                // constructor call.
                scrollX = wArgs.Delta.X * 10;
                scrollY = wArgs.Delta.Y * 10;
            }

            var point = e.GetPosition(element);

            return new MouseData(new Vector2D(point.X, point.Y),
                     e.KeyModifiers.HasFlag(KeyModifiers.Shift),
                     e.KeyModifiers.HasFlag(KeyModifiers.Alt),
                     e.KeyModifiers.HasFlag(KeyModifiers.Control),
                     MousePointerType.Mouse,
                     false,
                    scrollY,
                    scrollX);
        }
    }
}
