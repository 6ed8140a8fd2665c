using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Belrelio
{
    public static class FocusHelper
    {
        /// <summary>
        /// Determines whether has focus inside the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if has focus inside the specified element; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasFocusInside(FrameworkElement element)
        {       
            // The focused element itself counts as inside, since the walk starts from it.
            DependencyObject currentFocus = Keyboard.FocusedElement as DependencyObject;

            DependencyObject ancestor = currentFocus;

            while (ancestor != null)
            {
                if (object.ReferenceEquals(ancestor, element))
                {
                    return true;
                }
                // Follows the visual tree, not the logical tree.
                ancestor = VisualTreeHelper.GetParent(ancestor);
            }

            return false;
        }

        /// <summary>
        /// Gets the first focus target.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public static Control GetFirstFocusTarget(FrameworkElement element)
        {
            Control control = element as Control;

            if (control != null)
            {
                // A control that cannot take focus is skipped, but its children are still
                // searched.
                if (control.IsTabStop && control.IsEnabled && control.Visibility == Visibility.Visible)
                { 
                    return control;
                }
            }            
            
            // Depth-first in child order, so the first focusable control in visual order wins.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); ++i)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;

                // Collapsed subtrees are skipped entirely.
                if (child.Visibility == Visibility.Visible)
                {
                    Control childTarget = GetFirstFocusTarget(child);

                    if (childTarget != null)
                    {
                        return childTarget;
                    }
                }
            }

            return null;
        }   
    
        /// <summary>
        /// Sets the first focus.
        /// </summary>
        /// <param name="element">The element.</param>
        public static void SetFocus(FrameworkElement element)
        {
            Control target = GetFirstFocusTarget(element);

            if (target != null)
            {
                target.Focus();
            }                            
        }

        /// <summary>
        /// Sets the first focus async.
        /// </summary>
        /// <param name="element">The element.</param>
        public static void SetFocusAsync(FrameworkElement element)
        {
            // Deferred by 10 ms so the search runs after the current call returns, when newly
            // added elements can already be in the visual tree.
            OperationResult.WithDelay(TimeSpan.FromMilliseconds(10),
                () =>
                {
                    SetFocus(element);
                    // WithDelay expects a function with a result, so an empty result is returned.
                    return VoidResult.Instance;
                });
        }
    }
}
