/*
 * Carries a conversion request to CodeConverter handlers; inputs are fixed at construction and
 * Result is the one value handlers write.
 */
using System;

namespace Belrelio
{
	public class CodeConverterEventArgs : EventArgs
	{
		public CodeConverterEventArgs(object value, Type targetType, object parameter)
		{
			Value = value;
			TargetType = targetType;
			Parameter = parameter;
		}

		public object Value
		{
			get;
			private set;
		}

		public Type TargetType
		{
			get;
			private set;
		}

		public object Parameter
		{
			get;
			private set;
		}

		/// <summary>
		/// Stays null unless a handler sets it.
		/// </summary>
		public object Result
		{
			get;
			set;
		}
	}
}
