/*
 * Collapses on null and shows anything else; Inverted swaps the two cases.
 */
using System;
using System.Windows;

namespace Belrelio
{
    public class NullToVisibilityConverter : ValueConverter<System.Windows.Visibility, object>
    {
        public override Visibility Convert(object value)
        {
            if ((value == null) != Inverted)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public bool Inverted { get; set; }
    }
}
