/*
 * Walks up the visual tree from an element's parent to the nearest ancestor of type T, returning
 * null at the root.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Belrelio
{
	public static class XamlHelper
	{
		public static T FindAncestor<T>(DependencyObject dependencyObject)
			where T : DependencyObject
		{
			var parent = VisualTreeHelper.GetParent(dependencyObject);

			if (parent == null)
			{
				return null;
			}

			var parentT = parent as T;
			return parentT ?? FindAncestor<T>(parent);
		}
	}
}
