/*
 * Builds the library's MouseData from a WPF mouse event. The position is taken relative to the
 * given element, and the modifier flags come from the keyboard state at call time. The delta is
 * the wheel delta for wheel events and 0 for all others.
 */
using System.Windows;
using System.Windows.Input;

namespace Belrelio.Drawing
{
    public static class MouseHelper
    {
        public static MouseData GetMouseData(MouseEventArgs e, FrameworkElement element)
        {
            double delta = 0.0;
            if (e is MouseWheelEventArgs)
            {
                delta = (e as MouseWheelEventArgs).Delta;
            }
            Vector2D position = e.GetPosition(element).AsVector2D();
            ModifierKeys keys = Keyboard.Modifiers;

            return new MouseData(
            position,
            (keys & ModifierKeys.Shift) == ModifierKeys.Shift,
            (keys & ModifierKeys.Alt) == ModifierKeys.Alt,
            (keys & ModifierKeys.Control) == ModifierKeys.Control,
            MousePointerType.Mouse,
            false,
            delta);
        }
    }
}
