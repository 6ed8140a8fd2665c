/*
 * Maps a bool to Visible or Collapsed and back, and Inverted flips which bool shows the element.
 */
using System;
using System.Windows;

namespace Belrelio
{
    public class BoolToVisibilityConverter : ValueConverter<System.Windows.Visibility, bool>
    {
        public bool Inverted { get; set; }

        public override Visibility Convert(bool value)
        {
            // Not inverted, true gives Visible and false gives Collapsed; inverted, it is the
            // reverse, and ConvertBack undoes either case.
            if (value == Inverted)
                return Visibility.Collapsed;

            return Visibility.Visible;
        }

        public override bool ConvertBack(Visibility value)
        {
            return Inverted == (value == Visibility.Collapsed);
        }
    }
}
