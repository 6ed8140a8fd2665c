using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Content control with a Header, a PropertySource and a PropertyType for its template to bind
    /// to. None of them has a change callback.
    /// </summary>
    public sealed class PropertyCellControl : ContentControl
    {
        public PropertyCellControl()
            : base()
        {
            // Without this key WPF would use ContentControl's style instead of the one keyed to
            // this type.
            this.DefaultStyleKey = typeof(PropertyCellControl);
        }


        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Header.
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(PropertyCellControl), new PropertyMetadata(null));

        public object PropertySource
        {
            get { return GetValue(PropertySourceProperty); }
            set { SetValue(PropertySourceProperty, value); }
        }

        // Using a DependencyProperty as the backing store for PropertySource.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PropertySourceProperty =
            DependencyProperty.Register("PropertySource", typeof(object), typeof(PropertyCellControl), new PropertyMetadata(null));

        public ParameterType PropertyType
        {
            get { return (ParameterType)GetValue(PropertyTypeProperty); }
            set { SetValue(PropertyTypeProperty, value); }
        }

        // Using a DependencyProperty as the backing store for PropertyType.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PropertyTypeProperty =
            DependencyProperty.Register("PropertyType", typeof(ParameterType), typeof(PropertyCellControl), new PropertyMetadata(null));

    }
}
