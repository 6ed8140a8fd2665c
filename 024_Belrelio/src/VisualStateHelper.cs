using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Belrelio
{
    /// <summary>
    /// Contains methods for state management.
    /// </summary>
    public static class VisualStateHelper
    {
        /// <summary>
        /// Represents the common states group.
        /// </summary>
        public const string CommonStatesGroup = "CommonStates";

        /// <summary>
        /// Represents a disabled state.
        /// </summary>
        public const string DisabledState = "Disabled";

        /// <summary>
        /// Represents a mouse over state.
        /// </summary>
        public const string MouseOverState = "MouseOver";

        /// <summary>
        /// Represents a normal state.
        /// </summary>
        public const string NormalState = "Normal";

        /// <summary>
        /// Represents a pressed state.
        /// </summary>
        public const string PressedState = "Pressed";

        /// <summary>
        /// Changes the state of the specified control to the first of the specified state names.
        /// </summary>
        /// <param name="control">The control contains a ControlTemplate.</param>
        /// <param name="useTransitions"><code>true</code> to use transitions when updating the visual state, otherwise <code>false</code>.</param>
        /// <param name="stateNames">The list of possible state names.</param>
        public static void GoToState(Control control, bool useTransitions, params string[] stateNames)
        {
            // A null array is allowed and changes nothing.
            if (stateNames != null)
            {
                // Names are tried in order, so callers list a preferred state first and a fallback
                // after it, e.g. "Pressed", "Normal" falls back to Normal when the template
                // defines no Pressed state.
                foreach (string name in stateNames)
                {
                    // GoToState returns false when the template has no such state, which moves on
                    // to the next name.
                    if (VisualStateManager.GoToState(control, name, useTransitions))
                        break;
                }
            }
        }
    }
}
