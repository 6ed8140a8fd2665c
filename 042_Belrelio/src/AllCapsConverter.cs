/*
 * Upper-cases a bound string with current-culture rules; null yields null.
 */
using System;
using System.Windows;

namespace Belrelio
{
	public class AllCapsConverter : ValueConverter<string, string>
	{
		public override string Convert(string value)
		{
			return value.ToUpper();
		}
	}
}
