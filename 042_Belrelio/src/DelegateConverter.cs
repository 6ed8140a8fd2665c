/*
 * Adapts a pair of delegates to the typed ValueConverter, so a lambda can serve as a binding
 * converter.
 */
using System;
using System.Windows;

namespace Belrelio
{
	public class DelegateConverter<TProperty, TObject> : ValueConverter<TProperty, TObject>
	{
		public DelegateConverter()
		{
		}

		public Func<TObject, TProperty> ConvertFunction
		{
			get;
			set;
		}
		public Func<TProperty, TObject> ConvertBackFunction
		{
			get;
			set;
		}

		/// <summary>
		/// A null ConvertFunction throws here, which the base wrapper reports as null.
		/// </summary>
		public override TProperty Convert(TObject value)
		{
			return ConvertFunction.Invoke(value);
		}

		/// <summary>
		/// This exception reaches the binding, since the base does not catch on write-back.
		/// </summary>
		public override TObject ConvertBack(TProperty value)
		{
			if (ConvertBackFunction != null)
				return ConvertBackFunction(value);
			else
				throw new NotImplementedException();
		}
	}
}
