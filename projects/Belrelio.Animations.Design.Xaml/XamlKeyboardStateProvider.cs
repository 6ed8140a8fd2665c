using System;
using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Reads key state from the WPF keyboard; a key the two enumerations name alike is looked up by name.
    /// </summary>
    public class XamlKeyboardStateProvider : IKeyboardStateProvider
    {
        public bool IsPressed(Key key)
        {
            if (Enum.TryParse(key.ToString(), out System.Windows.Input.Key wpfKey))
                return System.Windows.Input.Keyboard.IsKeyDown(wpfKey);
            return false;
        }
    }
}
