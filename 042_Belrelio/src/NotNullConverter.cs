/*
 * Yields true exactly when the bound value is not null.
 */
using System;
using System.Windows;

namespace Belrelio
{
	public class NotNullConverter : ValueConverter<bool, object>
	{
		public override bool Convert(object value)
		{
			return (value != null);
		}
	}
}
