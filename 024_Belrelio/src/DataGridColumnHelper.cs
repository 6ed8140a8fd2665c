using System.Windows;
using System.Windows.Controls;
#if MONOTOUCH
using MonoTouch.UIKit;
#else
using System.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endif

namespace Belrelio
{
    public static class DataGridColumnHelper
    {
        // Using a DependencyProperty as the backing store for BindableHeader.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BindableHeaderProperty =
            DependencyProperty.RegisterAttached("BindableHeader", typeof(object), typeof(DataGridColumnHelper), new PropertyMetadata(OnBindableHeaderChanged));

        public static object GetBindableHeader(DependencyObject obj)
        {
            return obj.GetValue(BindableHeaderProperty);
        }

        public static void SetBindableHeader(DependencyObject obj, object value)
        {
            obj.SetValue(BindableHeaderProperty, value);
        }

        private static void OnBindableHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGridColumn column = (DataGridColumn)d;

            column.Header = e.NewValue;
        }
    }
}
