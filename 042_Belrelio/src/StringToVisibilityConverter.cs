/*
 * Collapses for null, empty or whitespace strings and shows otherwise; Inverted swaps the
 * outcomes.
 */
using System;
using System.Windows;

namespace Belrelio
{
	public class StringToVisibilityConverter : ValueConverter<Visibility, string>
	{
		public bool Inverted { get; set; }

		public override Visibility Convert(string value)
		{
			if (string.IsNullOrWhiteSpace(value) ^ Inverted)
				return Visibility.Collapsed;

			return Visibility.Visible;
		}
	}
}
