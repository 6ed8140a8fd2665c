using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Attached property that copies its geometry into a Path's Data when the Path loads, or
	/// straight away when the property is set on a Path that is already in the visual tree.
	/// </summary>
	public class GeometryWorkaround
	{
		public static readonly DependencyProperty WorkarounDataProperty =
			DependencyProperty.RegisterAttached("WorkarounData", typeof (Geometry), typeof (GeometryWorkaround),
			                                    new PropertyMetadata(OnWorkarounDataChanged));

		public static Geometry GetWorkarounData(DependencyObject obj)
		{
			return (Geometry) obj.GetValue(WorkarounDataProperty);
		}

		public static void SetWorkarounData(DependencyObject obj, Geometry value)
		{
			obj.SetValue(WorkarounDataProperty, value);
		}

		private static void OnWorkarounDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var path = d as Path;
			// The old handler is removed first, so replacing a value leaves only one Loaded
			// handler attached.
			if (e.OldValue != null)
			{
				path.Loaded -= path_Loaded;
			}

			if (e.NewValue != null)
			{
				path.Loaded += path_Loaded;
				if (VisualTreeHelper.GetParent(path) != null)
				{
					path.Data = (Geometry) e.NewValue;
				}
			}
		}

		private static void path_Loaded(object sender, RoutedEventArgs e)
		{
			var path = sender as Path;
			path.Data = GetWorkarounData(path);
		}
	}
}
