using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
namespace Belrelio.Drawing.SilverlightContext
{
    /// <summary>
    /// Attached property that holds a geometry and copies it into the Path's Data when that Path
    /// raises Loaded, or straight away when the Path is already in the visual tree.
    /// </summary>
    public class GeometryWorkaround
    {
        public static readonly DependencyProperty WorkarounDataProperty = DependencyProperty.RegisterAttached("WorkarounData", typeof (Geometry), typeof (GeometryWorkaround), new PropertyMetadata(OnWorkarounDataChanged));

        public static Geometry GetWorkarounData(DependencyObject obj)
        {
            return (Geometry) obj.GetValue(WorkarounDataProperty);
        }

        public static void SetWorkarounData(DependencyObject obj, Geometry value)
        {
            obj.SetValue(WorkarounDataProperty, value);
        }

        /// <summary>
        /// Handlers are swapped on each change, so a Path gets at most one Loaded handler from this
        /// property. The cast assumes the target is a Path.
        /// </summary>
        private static void OnWorkarounDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var path = d as Path;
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
        /// <summary>
        /// Reads the attached value at load time, so the latest geometry set before Loaded is the
        /// one applied.
        /// </summary>
        private static void path_Loaded(object sender, RoutedEventArgs e)
        {
            var path = sender as Path;
            path.Data = GetWorkarounData(path);
        }
    }
}
