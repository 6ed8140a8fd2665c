/*
 * Maps a bool to Visible or Collapsed, with Inverted flipping the mapping both ways.
 */
using System;
using System.Windows;

namespace Belrelio
{
	public class BoolToVisibilityConverter : ValueConverter<Visibility, bool>
	{
		public bool Inverted { get; set; }
		
		public override Visibility Convert(bool value)
		{
			if (value ^ Inverted)
				return Visibility.Visible;

			return Visibility.Collapsed;
		}

		public override bool ConvertBack(Visibility value)
		{
			// == binds tighter than ^, so Hidden reads back like Collapsed.
			return (Inverted ^ value == Visibility.Visible);
		}
	}
}
