/*
 * Extension methods that attach a WPF Binding to a dependency property from code, with a given
 * converter or with a lambda wrapped in a DelegateConverter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Linq.Expressions;

namespace Belrelio
{
	public static class BindingHelper
	{
		/// <summary>
		/// A null source leaves the path to resolve against the element's DataContext.
		/// </summary>
		public static void SetBinding(this DependencyObject element, DependencyProperty property, string path, IValueConverter converter = null, object source = null, BindingMode mode = BindingMode.OneWay)
		{
			BindingOperations.SetBinding(element, property, new Binding()
			{
				Path = new PropertyPath(path),
				Converter = converter,
				Source = source,
				Mode = mode,
			});
		}

		/// <summary>
		/// Mode is left at the target property's default, and a write-back would throw because no
		/// ConvertBackFunction is set.
		/// </summary>
		public static void SetBinding<TProperty, TObject>(this DependencyObject element, DependencyProperty property, string path, Func<TObject, TProperty> convert, object source = null)
		{
			var converter = new DelegateConverter<TProperty, TObject>()
			{
				ConvertFunction = convert,
			};
			BindingOperations.SetBinding(element, property, new Binding()
			{
				Path = new PropertyPath(path),
				Converter = converter,
				Source = source
			});
		}
	}
}
