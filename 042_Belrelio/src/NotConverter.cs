/*
 * Negates a bool in both directions; a non-bool source yields null.
 */
using System;
using System.Windows;

namespace Belrelio
{
	public class NotConverter : ValueConverter<bool, bool>
	{
		public override bool Convert(bool value)
		{
			return !value;
		}

		public override bool ConvertBack(bool value)
		{
			return !value;
		}
	}
}
