/*
 * Turns a mouse event into MouseData. The position is taken relative to the given element, and the
 * wheel delta is filled only for wheel events (0 otherwise). The Shift, Alt and Control flags come
 * from Keyboard.Modifiers at call time, and each is true whenever that key is held, even together
 * with others.
 */
using System.Windows;
using System.Windows.Input;

namespace Belrelio.Drawing
{
    public static class MouseHelper
    {
        public static MouseData GetMouseData(MouseEventArgs e, FrameworkElement element)
        {
            double delta = 0;
            if (e is MouseWheelEventArgs)
            {
                delta = ((MouseWheelEventArgs)e).Delta;
            }
            Vector2D point = (Vector2D)e.GetPosition(element);
            ModifierKeys keys = Keyboard.Modifiers;

            MouseData data = new MouseData(point, (keys & ModifierKeys.Shift) == ModifierKeys.Shift,
                (keys & ModifierKeys.Alt) == ModifierKeys.Alt, (keys & ModifierKeys.Control) == ModifierKeys.Control,
                delta);
            return data;
        }
    }
}
